/*
 * Turns weapon raycast hits into surface particles, damage on models that carry ModelHP, optional
 * bullet-mark decals and a three-int result array, and also launches thrown grenade or rocket
 * objects. Awake loads the particle prefabs from Resources, adding a "_low" suffix unless the
 * effect level is High, and spawns one of each through EffectAmountManager; Start then caches the
 * game control used for power-up criticals and hurt numbers. HitGameObject works out which object
 * and tag a hit stands for, maps the tag to a particle and a reduction value, and on enemy,
 * hostage and range-target layers scales damage by distance before calling ModelHP.applyDamage.
 * Models it touches are kept in a list so updateHPScriptArray can clear their hit flag, and
 * clearHPScriptArray empties that list and reopens the decal timer that Update counts down.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponsManager : MonoBehaviour {
    /// <summary>
    /// The surface flags from wood through desert gate spawning of the matching particle in
    /// HitGameObject. A particle appears only when its flag is true and its prefab field below is
    /// also non-null.
    /// </summary>
    public bool openWoodEffect = true;
    public bool openMetalEffect = true;
    public bool openConcreteEffect = true;
    public bool openBloodEffect = true;
    public bool openSnowEffect = true;
    public bool openClothEffect = true;
    public bool openGrassEffect = true;
    public bool openRoofEffect = true;
    public bool openStrawEffect = true;
    public bool openTreeEffect = true;
    public bool openWaterEffect = true;
    public bool openWater2Effect = true;
    public bool openLeafEffect = true;
    public bool openDustEffect = true;
    public bool openBambooEffect = true;
    public bool openPaperEffect = true;
    public bool openGlassEffect = true;
    public bool openGlassLEffect = true;
    public bool openGlassSEffect = true;
    public bool openGiftEffect = true;
    public bool openDesertEffect = true;
    public bool openHelmetEffect = true;
    public bool openPowerUpEffect = true;
    public bool openMedicEffect = true;
    public bool openHelmet2Effect = true;
    public bool openCriticalEffect = true;
    /// <summary>
    /// Starts false, so no decal is ever made until SetOpenBulletMarkEffect(true) is called.
    /// </summary>
    public bool openBulletMarkEffect;
    /// <summary>
    /// The surface and critical prefabs are overwritten in Awake by loadDynamicResource, and
    /// helmet, powerUp, medic and helmet2 are loaded there too. Values assigned in the inspector
    /// for these fields do not survive Awake.
    /// </summary>
    public GameObject woodParticle;
    public GameObject metalParticle;
    public GameObject concreteParticle;
    public GameObject bloodParticle;
    public GameObject snowParticle;
    public GameObject clothParticle;
    public GameObject grassParticle;
    public GameObject roofParticle;
    public GameObject strawParticle;
    public GameObject treeParticle;
    public GameObject waterParticle;
    public GameObject water2Particle;
    public GameObject leafParticle;
    public GameObject dustParticle;
    public GameObject bambooParticle;
    public GameObject paperParticle;
    public GameObject glassParticle;
    public GameObject glassLParticle;
    public GameObject glassSParticle;
    public GameObject giftParticle;
    public GameObject desertParticle;
    public GameObject helmetParticle;
    public GameObject powerUpParticle;
    public GameObject medicParticle;
    public GameObject helmet2Particle;
    public GameObject criticalParticle;
    /// <summary>
    /// Read once in Awake, and only to choose between the full and "_low" prefab names.
    /// </summary>
    private Effect_Level effectLevel;
    public GameObject bulletMark;
    /// <summary>
    /// Only index 0 is read, by ThrowWeapson, as the prefab to launch.
    /// </summary>
    public GameObject[] GenerateStuffObject;
    /// <summary>
    /// Base launch speed in units per second. Rockets use it unchanged, and thrown objects add 13
    /// times a height factor to it.
    /// </summary>
    public float ThrowStuffSpeed = 20;
    /// <summary>
    /// Decals are allowed only while this is negative. It starts at 0, so no decal can be made
    /// until Update has run once or clearHPScriptArray has set it to -0.1.
    /// </summary>
    private float timerToCreateDecal;
    /// <summary>
    /// ModelHP components hit since the last clear, with no repeats, so updateHPScriptArray can
    /// reset their hit flag.
    /// </summary>
    private UnityScript.Lang.Array saveHPScriptArray = new UnityScript.Lang.Array();
    /// <summary>
    /// Set in Start. A hit processed before Start ran sees it as null, which skips the power-up
    /// critical check.
    /// </summary>
    private GameControlBase gameControl;


    /// <summary>
    /// Bounds for the doubled hit_fly_pow on a power-up critical in HitGameObject. For example, 400
    /// doubles to 800 and is raised to 1000, and 2000 doubles to 4000 and is cut to 3000. Being
    /// static, they are shared by every instance.
    /// </summary>
    [NonSerialized]
    public static int CriticalMax = 3000;
    [NonSerialized]
    public static int CriticalMin = 1000;

    /// <summary>
    /// Goes through the per-kind setters, which are virtual, so subclass overrides still run. The
    /// gift, desert and bullet-mark flags are not among those set and keep their current values.
    /// </summary>
    public virtual void SetOpenAllEffect(bool isopen)
    {
        SetOpenWoodEffect(isopen);
        SetOpenMetalEffect(isopen);
        SetOpenConcreteEffect(isopen);
        SetOpenBloodEffect(isopen);
        SetOpenSnowEffect(isopen);
        SetOpenClothEffect(isopen);
        SetOpenGrassEffect(isopen);
        SetOpenRoofEffect(isopen);
        SetOpenStrawEffect(isopen);
        SetOpenTreeEffect(isopen);
        SetOpenWaterEffect(isopen);
        SetOpenWater2Effect(isopen);
        SetOpenLeafEffect(isopen);
        SetOpenDustEffect(isopen);
        SetOpenBambooEffect(isopen);
        SetOpenPaperEffect(isopen);
        SetOpenGlassEffect(isopen);
        SetOpenGlassLEffect(isopen);
        SetOpenGlassSEffect(isopen);
        SetOpenHelmetEffect(isopen);
        SetOpenPowerUpEffect(isopen);
        SetOpenMedicEffect(isopen);
        SetOpenHelmet2Effect(isopen);
        SetOpenCriticalEffect(isopen);
    }

    /// <summary>
    /// Each setter below only stores its flag. Nothing already spawned is removed, and the new
    /// value is seen by the next HitGameObject call.
    /// </summary>
    public virtual void SetOpenWoodEffect(bool isopen)
    {
        openWoodEffect = isopen;
    }
    public virtual void SetOpenMetalEffect(bool isopen)
    {
        openMetalEffect = isopen;
    }
    public virtual void SetOpenConcreteEffect(bool isopen)
    {
        openConcreteEffect = isopen;
    }
    public virtual void SetOpenBloodEffect(bool isopen)
    {
        openBloodEffect = isopen;
    }
    /// <summary>
    /// Even when true, a decal also needs bulletMark assigned, a wood, roof, tree or paper tag and
    /// a negative decal timer.
    /// </summary>
    public virtual void SetOpenBulletMarkEffect(bool isopen)
    {
        openBulletMarkEffect = isopen;
    }
    public virtual void SetOpenSnowEffect(bool isopen)
    {
        openSnowEffect = isopen;
    }
    public virtual void SetOpenClothEffect(bool isopen)
    {
        openClothEffect = isopen;
    }
    public virtual void SetOpenGrassEffect(bool isopen)
    {
        openGrassEffect = isopen;
    }
    public virtual void SetOpenRoofEffect(bool isopen)
    {
        openRoofEffect = isopen;
    }
    public virtual void SetOpenStrawEffect(bool isopen)
    {
        openStrawEffect = isopen;
    }
    public virtual void SetOpenTreeEffect(bool isopen)
    {
        openTreeEffect = isopen;
    }
    public virtual void SetOpenWaterEffect(bool isopen)
    {
        openWaterEffect = isopen;
    }
    public virtual void SetOpenWater2Effect(bool isopen)
    {
        openWater2Effect = isopen;
    }
    public virtual void SetOpenLeafEffect(bool isopen)
    {
        openLeafEffect = isopen;
    }
    public virtual void SetOpenDustEffect(bool isopen)
    {
        openDustEffect = isopen;
    }
    public virtual void SetOpenBambooEffect(bool isopen)
    {
        openBambooEffect = isopen;
    }
    public virtual void SetOpenPaperEffect(bool isopen)
    {
        openPaperEffect = isopen;
    }
    public virtual void SetOpenGlassEffect(bool isopen)
    {
        openGlassEffect = isopen;
    }
    public virtual void SetOpenGlassLEffect(bool isopen)
    {
        openGlassLEffect = isopen;
    }
    public virtual void SetOpenGlassSEffect(bool isopen)
    {
        openGlassSEffect = isopen;
    }
    public virtual void SetOpenHelmetEffect(bool isopen)
    {
        openHelmetEffect = isopen;
    }
    public virtual void SetOpenPowerUpEffect(bool isopen)
    {
        openPowerUpEffect = isopen;
    }
    public virtual void SetOpenMedicEffect(bool isopen)
    {
        openMedicEffect = isopen;
    }
    public virtual void SetOpenHelmet2Effect(bool isopen)
    {
        openHelmet2Effect = isopen;
    }
    public virtual void SetOpenCriticalEffect(bool isopen)
    {
        openCriticalEffect = isopen;
    }

    /// <summary>
    /// Maps a surface tag to its particle prefab by exact, case-sensitive comparison. Tag_Metal and
    /// Tag_Metal2 share the metal particle. Any other tag, including null, falls back to the blood
    /// particle, which may itself be null if nothing was loaded.
    /// </summary>
    public virtual GameObject getParticleGO(string tag_name)
    {
        GameObject ret = bloodParticle;
        if (tag_name == "Tag_Wood")             ret = woodParticle;
        else if (tag_name == "Tag_Metal" || tag_name == "Tag_Metal2") ret = metalParticle;
        else if (tag_name == "Tag_Concrete")    ret = concreteParticle;
        else if (tag_name == "Tag_Snow")        ret = snowParticle;
        else if (tag_name == "Tag_Blood")       ret = bloodParticle;
        else if (tag_name == "Tag_Cloth")       ret = clothParticle;
        else if (tag_name == "Tag_Grass")       ret = grassParticle;
        else if (tag_name == "Tag_Roof")        ret = roofParticle;
        else if (tag_name == "Tag_Straw")       ret = strawParticle;
        else if (tag_name == "Tag_Tree")        ret = treeParticle;
        else if (tag_name == "Tag_Water")       ret = waterParticle;
        else if (tag_name == "Tag_Water2")       ret = water2Particle;
        else if (tag_name == "Tag_Leaf")        ret = leafParticle;
        else if (tag_name == "Tag_Dust")        ret = dustParticle;
        else if (tag_name == "Tag_Bamboo")      ret = bambooParticle;
        else if (tag_name == "Tag_Paper")       ret = paperParticle;
        else if (tag_name == "Tag_Glass")       ret = glassParticle;
        else if (tag_name == "Tag_GlassL")      ret = glassLParticle;
        else if (tag_name == "Tag_GlassS")      ret = glassSParticle;
        else if (tag_name == "Tag_Gift")        ret = giftParticle;
        else if (tag_name == "Tag_Desert")      ret = desertParticle;
        return ret;
    }
    /// <summary>
    /// Enum form of the tag lookup, which also covers helmet, power-up, medic, helmet2 and
    /// critical, since these have no surface tag. Kinds not listed return the blood particle.
    /// </summary>
    public virtual GameObject getParticleGO(EFFECTKIND _kind)
    {
        GameObject ret = bloodParticle;
        if (_kind == EFFECTKIND.Wood) ret = woodParticle;
        else if (_kind == EFFECTKIND.Metal) ret = metalParticle;
        else if (_kind == EFFECTKIND.Concrete) ret = concreteParticle;
        else if (_kind == EFFECTKIND.Snow) ret = snowParticle;
        else if (_kind == EFFECTKIND.Blood) ret = bloodParticle;
        else if (_kind == EFFECTKIND.Cloth) ret = clothParticle;
        else if (_kind == EFFECTKIND.Grass) ret = grassParticle;
        else if (_kind == EFFECTKIND.Roof) ret = roofParticle;
        else if (_kind == EFFECTKIND.Straw) ret = strawParticle;
        else if (_kind == EFFECTKIND.Tree) ret = treeParticle;
        else if (_kind == EFFECTKIND.Water) ret = waterParticle;
        else if (_kind == EFFECTKIND.Water2) ret = water2Particle;
        else if (_kind == EFFECTKIND.Leaf) ret = leafParticle;
        else if (_kind == EFFECTKIND.Dust) ret = dustParticle;
        else if (_kind == EFFECTKIND.Bamboo) ret = bambooParticle;
        else if (_kind == EFFECTKIND.Paper) ret = paperParticle;
        else if (_kind == EFFECTKIND.Glass) ret = glassParticle;
        else if (_kind == EFFECTKIND.GlassL) ret = glassLParticle;
        else if (_kind == EFFECTKIND.GlassS) ret = glassSParticle;
        else if (_kind == EFFECTKIND.Gift) ret = giftParticle;
        else if (_kind == EFFECTKIND.Desert) ret = desertParticle;
        else if (_kind == EFFECTKIND.Helmet) ret = helmetParticle;
        else if (_kind == EFFECTKIND.PowerUp) ret = powerUpParticle;
        else if (_kind == EFFECTKIND.Medic) ret = medicParticle;
        else if (_kind == EFFECTKIND.Helmet2) ret = helmet2Particle;
        else if (_kind == EFFECTKIND.Critical) ret = criticalParticle;
        return ret;
    }

    public virtual GameObject[] getParticleGOs()
    {
        // The array is indexed by the enum's integer value, so ret[(int)EFFECTKIND.Wood] is the
        // wood prefab. Each integer from 0 up to Max minus 1 is cast back to the enum, and any
        // value that matches no listed kind gets the blood particle.
        GameObject[] ret = new GameObject[(int)EFFECTKIND.Max];
        for (int i = 0; i < (int)EFFECTKIND.Max; i++)
        {
            ret[i] = getParticleGO((EFFECTKIND)i);
        }
        return ret;
    }
    
    /// <summary>
    /// Unknown tags, Tag_Stop among them, map to Metal here, while getParticleGO falls back to
    /// blood. Callers that mix the two can therefore get a kind and a prefab that do not match for
    /// untagged surfaces.
    /// </summary>
    public virtual EFFECTKIND getParticleEffectKind(string tag_name)
    {
        EFFECTKIND ret = EFFECTKIND.Metal;
        if (tag_name == "Tag_Wood") ret = EFFECTKIND.Wood;
        else if (tag_name == "Tag_Metal" || tag_name == "Tag_Metal2") ret = EFFECTKIND.Metal;
        else if (tag_name == "Tag_Concrete") ret = EFFECTKIND.Concrete;
        else if (tag_name == "Tag_Snow") ret = EFFECTKIND.Snow;
        else if (tag_name == "Tag_Blood") ret = EFFECTKIND.Blood;
        else if (tag_name == "Tag_Cloth") ret = EFFECTKIND.Cloth;
        else if (tag_name == "Tag_Grass") ret = EFFECTKIND.Grass;
        else if (tag_name == "Tag_Roof") ret = EFFECTKIND.Roof;
        else if (tag_name == "Tag_Straw") ret = EFFECTKIND.Straw;
        else if (tag_name == "Tag_Tree") ret = EFFECTKIND.Tree;
        else if (tag_name == "Tag_Water") ret = EFFECTKIND.Water;
        else if (tag_name == "Tag_Water2") ret = EFFECTKIND.Water2;
        else if (tag_name == "Tag_Leaf") ret = EFFECTKIND.Leaf;
        else if (tag_name == "Tag_Dust") ret = EFFECTKIND.Dust;
        else if (tag_name == "Tag_Bamboo") ret = EFFECTKIND.Bamboo;
        else if (tag_name == "Tag_Paper") ret = EFFECTKIND.Paper;
        else if (tag_name == "Tag_Glass") ret = EFFECTKIND.Glass;
        else if (tag_name == "Tag_GlassL") ret = EFFECTKIND.GlassL;
        else if (tag_name == "Tag_GlassS") ret = EFFECTKIND.GlassS;
        else if (tag_name == "Tag_Gift") ret = EFFECTKIND.Gift;
        else if (tag_name == "Tag_Desert") ret = EFFECTKIND.Desert;
        return ret;
    }

    /// <summary>
    /// Reduction a surface applies, returned by HitGameObject in retObj[0]. Tag_Metal gives 140 and
    /// Tag_Metal2 gives 200, Tag_Stop gives 30000, and any unlisted tag gives 1. No tag yields 0,
    /// so the retReduce &gt; 0 test in HitGameObject passes for every surface result.
    /// </summary>
    public virtual int GetColliderReduce(string tag_name)
    {
        int ret = 1;
        if (tag_name == "Tag_Wood")             ret = 70;
        else if (tag_name == "Tag_Blood")       ret = 50;
        else if (tag_name == "Tag_Metal")       ret = 140;
        else if (tag_name == "Tag_Metal2")      ret = 200;
        else if (tag_name == "Tag_Concrete")    ret = 90;
        else if (tag_name == "Tag_Snow")        ret = 60;
        else if (tag_name == "Tag_Cloth")       ret = 20;
        else if (tag_name == "Tag_Grass")       ret = 30;
        else if (tag_name == "Tag_Roof")        ret = 90;
        else if (tag_name == "Tag_Straw")       ret = 30;
        else if (tag_name == "Tag_Tree")        ret = 80;
        else if (tag_name == "Tag_Water" || tag_name == "Tag_Water2")       ret = 30;
        else if (tag_name == "Tag_Leaf")        ret = 30;
        else if (tag_name == "Tag_Stop")        ret = 30000;
        else if (tag_name == "Tag_Dust")        ret = 70;
        else if (tag_name == "Tag_Bamboo")      ret = 70;
        else if (tag_name == "Tag_Paper")       ret = 30;
        else if (tag_name == "Tag_Glass")        ret = 50;
        else if (tag_name == "Tag_GlassL")        ret = 50;
        else if (tag_name == "Tag_GlassS")        ret = 50;
        else if (tag_name == "Tag_Gift")       ret = 100;
        else if (tag_name == "Tag_Desert")       ret = 70;
        return ret;
    }

    /// <summary>
    /// Processes one ray hit and returns {reduction, flag, count}. Index 0 holds the truncated
    /// surface reduction, or 1 on a range-target part. Index 1 is 1 after damaging a non-hostage or
    /// hitting a StageWeapon, Item or DeadObject layer, and 0 for hostages. Index 2 is 1 when
    /// applyDamage returns true on a non-hostage. Early exits return {0,0,0}.
    /// </summary>
    public virtual int[] HitGameObject(RaycastHit hit, int damage, float now_kinetic,
                             float kinetic, float kinetic_reduction, float damage_rate, 
                             float head_damage_rate, float hit_fly_pow, float _boss_damage)
    {
        ModelHP modelHp_cs = null;
        HitType htype = default(HitType);
        bool isDecalType = false;
        GameObject cloneObj = null;
        float dist_reduce = -0.02f;
        Vector3 collisionNormal = hit.normal;
        // The particle point is moved 0.02 units against the surface normal. A hit at (0,1,0) with
        // normal (0,0,1) gives (0,1,-0.02).
        Vector3 pos = hit.point + hit.normal * dist_reduce;
        GameObject gameObj = hit.transform.gameObject;
        int layer = gameObj.layer;


        Collider hitCollider = hit.collider;
        string drect_tag_name = null;
        bool is_get = false;
        float retReduce;
        bool isHit = false;
        bool createBulletMark = false;
        bool isCalcHp = true;
        // Stays {0,0,0} on every early return, so a missing collider, an already-hit model or an
        // Ignore Raycast layer gives no reduction.
        int[] retObj = {0,0,0};
        string[] collArr;
        if (hitCollider == null) return retObj;
  
        // The following branches decide drect_tag_name, gameObj and layer. Child colliders usually
        // resolve to their root object, so damage and layer tests apply to the whole model.
        if (hit.transform.parent != null)
        {
            string tgs = hit.transform.root.tag;
            // A child of an untagged or camera root is treated as a standalone object, using its
            // own collider tag and layer.
            if (tgs == "Untagged" || tgs == "MainCamera")
            {
                drect_tag_name = hitCollider.tag;
                gameObj = hit.transform.gameObject;
                layer = gameObj.layer;
            }
            else
            {
                // ColliderSet redirects the hit to the transform it names, and that transform's
                // tag and layer are then used.
                ColliderSet colliderset = hitCollider.GetComponent<ColliderSet>();
                if (colliderset != null)
                {
                    Transform t = colliderset.getMainTransform();
                    drect_tag_name = t.tag;
                    is_get = true;
                    gameObj = t.gameObject;
                    layer = gameObj.layer;
                }
                else
                {
                    if (gameObj.layer == LayerMask.NameToLayer("RangeTarget")) //ターゲットのとき
                    {
                        drect_tag_name = hitCollider.tag;
                        // layer is read before gameObj moves to the root, so a part on the
                        // RangeTarget layer keeps that layer even when its root has another one.
                        // The later RangeTarget checks rely on this.
                        layer = gameObj.layer;
                        gameObj = hit.transform.root.gameObject;
                    }
                    else
                    {
                        // Other parented hits take both the tag and the layer from the root
                        // object.
                        drect_tag_name = hit.transform.root.tag;
                        gameObj = hit.transform.root.gameObject;
                        layer = gameObj.layer;
                    }
                    is_get = true;
                }
            }
        }
        else
        {
            // Objects with no parent use their own collider tag and layer.
            drect_tag_name = hitCollider.tag;
            gameObj = hit.transform.gameObject;
            layer = gameObj.layer;
        }


        // Models on these layers are looked up for ModelHP first, so an already-hit model can be
        // dropped before any particle spawns.
        if (layer == LayerMask.NameToLayer("Enemy") ||
            layer == LayerMask.NameToLayer("Hostage") ||
            layer == LayerMask.NameToLayer("RangeTarget"))
        {
            modelHp_cs = gameObj.GetComponent<ModelHP>();
            if (modelHp_cs != null)
            {
                addHPScriptArray(modelHp_cs);
                // While a model reports getIsHit, further hits on it return zeros with no
                // particle, damage or decal. Only updateHPScriptArray clears this flag, and it
                // reaches the model because the model was added to the list just above.
                if (modelHp_cs.getIsHit()) return retObj;
            }
            else
            {
                // A root named NpcModel without ModelHP returns zeros and logs nothing.
                if (hit.transform.root.name == "NpcModel") return retObj;

                // Other models on these layers without ModelHP only log in debug builds and carry
                // on. With modelHp_cs null they still get a surface particle and reduction, but no
                // damage.
                if (Debug.isDebugBuild) Debug.LogError(" *ModelHP Script is Empty !");
                if (Debug.isDebugBuild) Debug.LogError(" *name:" +              gameObj.transform.name +
                                                       " , layer:" +            gameObj.layer + 
                                                       " ,root:" +              is_get +
                                                       " ,root tag:"+           hit.transform.root.tag +
                                                       ", root name:" +         hit.transform.root.name);
            }
        }


        // This check comes after the ModelHP lookup, so such a model is still added to the saved
        // list before the zero result is returned.
        if (layer == LayerMask.NameToLayer("Ignore Raycast")) return retObj;



        // Each tag branch below spawns its particle through EffectAmountManager.addObject, with
        // the effect kind as an int and the rotation turning forward onto the surface normal, and
        // then sets retReduce. Only wood, roof, tree and paper set isDecalType, which later
        // decides whether a bullet mark may be placed and whether a damaged model returns early.
        if (drect_tag_name == "Tag_Wood")
        {
            htype = HitType.WOOD;
            isDecalType = true;
            if (woodParticle && openWoodEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Wood, woodParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Metal" || drect_tag_name == "Tag_Metal2")
        {
            if (metalParticle && openMetalEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Metal, metalParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Concrete")
        {
            if (concreteParticle && openConcreteEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Concrete, concreteParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Snow")
        {
            if (snowParticle && openSnowEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Snow, snowParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Blood")
        {
            if (bloodParticle && openBloodEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Blood, bloodParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Cloth")
        {
            if (clothParticle && openClothEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Cloth, clothParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Grass")
        {
            if (grassParticle && openGrassEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Grass, grassParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Roof")
        {
            // Roof and tree reuse HitType.WOOD for the decal, so they get wood-style marks.
            htype = HitType.WOOD;
            isDecalType = true;
            if (roofParticle && openRoofEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Roof, roofParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Straw")
        {
            if (strawParticle && openStrawEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Straw, strawParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Tree")
        {
            htype = HitType.WOOD;
            isDecalType = true;
            if (treeParticle && openTreeEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Tree, treeParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Water")
        {
            if (waterParticle && openWaterEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Water, waterParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Water2")
        {
            if (water2Particle && openWater2Effect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Water2, water2Particle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Leaf")
        {
            if (leafParticle && openLeafEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Leaf, leafParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Dust")
        {
            if (dustParticle && openDustEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Dust, dustParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Bamboo")
        {
            if (bambooParticle && openBambooEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Bamboo, bambooParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Paper")
        {
            // Paper is the only surface that chooses HitType.PAPER for its decal.
            htype = HitType.PAPER;
            isDecalType = true;
            if (paperParticle && openPaperEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Paper, paperParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Glass")
        {
            // Glass is the one surface that passes an extra -1 argument to addObject.
            if (glassParticle && openGlassEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Glass, glassParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false, -1);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_GlassL")
        {
            if (glassLParticle && openGlassLEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.GlassL, glassLParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_GlassS")
        {
            if (glassSParticle && openGlassSEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.GlassS, glassSParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Gift")
        {
            if (giftParticle && openGiftEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Gift, giftParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else if (drect_tag_name == "Tag_Desert")
        {
            if (desertParticle && openDesertEffect) cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Desert, desertParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal), 10, false);
            retReduce = GetColliderReduce(drect_tag_name);
        }
        else retReduce = GetColliderReduce(drect_tag_name);


        





        // Enemies and hostages always take the damage path if they have ModelHP. isCalcHp is set
        // false so that no decal is placed on them.
        if (layer == LayerMask.NameToLayer("Enemy") || layer == LayerMask.NameToLayer("Hostage"))
        {
            createBulletMark = true;
            isCalcHp = false;
            modelHp_cs = gameObj.GetComponent(typeof(ModelHP)) as ModelHP;
            // A head hit needs the hit transform's name to split on '_' into at least two parts
            // with the first equal to "Bip001 Head". "Bip001 Head_A" counts, while a bare "Bip001
            // Head" gives one part and does not.
            collArr = hit.transform.name.Split(new char[] { '_' });
            if (collArr.Length > 1)
            {
                if (collArr[0] == "Bip001 Head") isHit = true;
            }
        }
        else if (layer == LayerMask.NameToLayer("StageWeapon"))
        {
            // A StageWeapon object is handed to HitDead and flagged in retObj[1], with no damage
            // path.
            HitDead(gameObj);
            retObj[1] = 1;
        }
        else if (layer == LayerMask.NameToLayer("Item") ||
                 layer == LayerMask.NameToLayer("DeadObject")) retObj[1] = 1;
        else if (layer == LayerMask.NameToLayer("RangeTarget")) //シューティング用ターゲットの時
        {
            if (Debug.isDebugBuild) Debug.Log("hitGameObject :" + gameObj + " hitCollider.transform.name: " + hitCollider.transform.name);
            // Parts whose name contains "collider" but has no '_' leave createBulletMark false.
            // They take no damage, and retObj[0] keeps the tag reduction.
            if (hitCollider.transform.name.Contains("collider"))
            {
                modelHp_cs = gameObj.GetComponent(typeof(ModelHP)) as ModelHP;
                collArr = hitCollider.transform.name.Split(new char[] { '_' });
                if (collArr.Length > 1) 
                {
                    // Range-target collider parts are named "<something>_<rate>", and the number
                    // after the underscore becomes the head multiplier. When TryParse fails it
                    // writes 0 into parsedRate, so the rate becomes 0, not the value passed in.
                    int parsedRate = (int)head_damage_rate;
                    int.TryParse(collArr[1], out parsedRate);
                    isHit = true; 
                    head_damage_rate = parsedRate;
                    createBulletMark = true; 
                    // Range-target parts report a reduction of 1 whatever their tag gave.
                    retReduce = 1;
                }
            }
            else
            {
                modelHp_cs = gameObj.GetComponent(typeof(ModelHP)) as ModelHP;
                // Range-target hits on parts not named with "collider" are counted as head hits,
                // so head_damage_rate is applied to them unchanged.
                isHit = true; 
                createBulletMark = true;
            }
        }
        // The spawned particle is put on the resolved layer of the hit object.
        if (cloneObj != null) cloneObj.layer = layer;

        // A model without ModelHP takes no damage and is treated as scenery.
        if (createBulletMark && retReduce > 0 && modelHp_cs != null)
        {
            // Reached only when createBulletMark is set, the reduction is positive and a ModelHP
            // was found. Every other hit just copies the reduction into retObj[0] and goes on to
            // the decal check.
            float damage_calc = 0;

            if (Debug.isDebugBuild) Debug.Log("    damage:" + damage +" retReduce:, " + retReduce + " , kinetic_reduction:" + kinetic_reduction + " ,hit.distance: " + (hit.distance - 15) + " , kinetic:" + kinetic + ",now_kinetic:" + now_kinetic);

            // Remaining energy falls linearly with distance beyond 15 units and rises for closer
            // hits. With now_kinetic 100, kinetic_reduction 2 and distance 25, parc = 100 - 2*10 =
            // 80; with damage 50 and kinetic 100, damage_calc = 50*80/100 = 40. At distance 5,
            // parc is 120 and the result is 60.
            float parc = now_kinetic - (kinetic_reduction * (hit.distance - 15));
            // modelHp_cs is non-null on this path; isBoss, hp, getHP and applyDamage are read
            // from it below. Bosses scale _boss_damage instead of damage.
            if (parc > 0) damage_calc = ((modelHp_cs.isBoss)?_boss_damage:damage) * parc/kinetic;

            // When parc is not positive, damage_calc stays 0 and is raised here to 10. The floor
            // applies before the multipliers, so a head rate below 1, or the 0 left by a failed
            // parse, can still push the final value below 10.
            if (damage_calc <= 10) damage_calc = 10;
            // With head rate 2 a head hit is doubled, so 40 becomes 80. Other head rates multiply,
            // so 40 with rate 3 gives 120. Body hits multiply by damage_rate, and a rate of 1
            // leaves the value as it is.
            if (head_damage_rate == 2) damage_calc = (!isHit) ? (((damage_rate!=1) ? damage_calc *damage_rate : damage_calc )): damage_calc + damage_calc;
            else damage_calc = (!isHit) ? (((damage_rate != 1) ? damage_calc * damage_rate : damage_calc)) : damage_calc*head_damage_rate;

            // A critical needs the computed damage to reach the model's current hp, a cached game
            // control and power-up mode. It then spawns the critical particle, which uses
            // addObject's shorter overload.
            if (damage_calc >= modelHp_cs.hp && gameControl && gameControl.getPowerUpMode())
            {
                if (criticalParticle && openCriticalEffect) EffectAmountManager.addObject((int)EFFECTKIND.Critical, criticalParticle, pos, Quaternion.FromToRotation(Vector3.forward, collisionNormal));
                // The knock-back power is doubled and then clamped between CriticalMin and
                // CriticalMax.
                hit_fly_pow += hit_fly_pow;
                hit_fly_pow = Mathf.Clamp(hit_fly_pow, WeaponsManager.CriticalMin, WeaponsManager.CriticalMax);
            }

            bool ishardhit = false;
            // Any knock-back power of 100 or more counts as a hard hit, whether or not it came
            // from a critical.
            if (hit_fly_pow >= 100) ishardhit = true;

            // Hurt numbers are shown only for range targets that still have hp and are not flagged
            // unDamage. The value is truncated to int, and the check uses hp as it was before this
            // hit's damage.
            if (layer == LayerMask.NameToLayer("RangeTarget") &&
                modelHp_cs.getHP() > 0 &&
                !modelHp_cs.unDamage) gameControl.updateHurtNum(gameObj, (int)damage_calc, hit.point);

            bool isHostage = layer == LayerMask.NameToLayer("Hostage");
            // Training mini-game mode handles every target as a hostage. The second applyDamage
            // argument is then false, the result is not counted in retObj[2] and retObj[1] is 0.
            if (!isHostage) isHostage = ConstInstance.getIsTrainigMiniGameMode();
            // A hit counts as a head shot exactly when isHit is set, which includes every
            // range-target hit that reaches this point. The 0.5f and the hit point are passed
            // through unchanged.
            if (modelHp_cs.applyDamage(damage_calc, !isHostage, (!isHit)?HurtKind.Gun : HurtKind.HeadShot, hit_fly_pow, 0.5f, hit.point, ishardhit))
            {
                // retObj[2] goes up only when applyDamage returns true and the target is not
                // treated as a hostage.
                if (!isHostage) retObj[2]++;
            }
            
            // The float reduction is truncated, so 1 stays 1.
            retObj[0] = (int)retReduce;
            retObj[1] = (isHostage) ? 0:1;
            // Damaged models on surfaces that are not decal types return here. Wood, roof, tree
            // and paper fall through to the decal check, but enemies and hostages are then stopped
            // by isCalcHp.
            if (isDecalType == false) return retObj;
        }
        else retObj[0] = (int)retReduce;


        // All three conditions must hold: the timer has run out, decals are switched on and a
        // decal prefab is assigned.
        if (timerToCreateDecal < 0 && openBulletMarkEffect && bulletMark)
        {
            if (isDecalType)
            {
                if (Debug.isDebugBuild) Debug.Log("hitCollider.name:" + hitCollider.transform.name + " , isCreateDecal:" + isCalcHp);
                // The decal also needs the hit collider's object to be active.
                if (isCalcHp && hit.collider.gameObject.active) //ターゲットと特攻用のキャラクターが含まれてないとき
                {
                    // The decal faces into the surface (forward turned onto -normal), while the
                    // particle faced out along the normal. It is placed at the exact hit point,
                    // without the 0.02 offset.
                    cloneObj = (GameObject)Instantiate(bulletMark, hit.point, Quaternion.FromToRotation(Vector3.forward, -hit.normal));
                    if (cloneObj != null)
                    {
                        BulletMarks decalScript_cs = cloneObj.GetComponent(typeof(BulletMarks)) as BulletMarks;
                        if (decalScript_cs != null) decalScript_cs.GenerateDecal(htype, hit.collider.gameObject);
                        else if (Debug.isDebugBuild) Debug.LogError(" *BulletMarks Script is Empty !");
                        // Update subtracts deltaTime, so at about 0.0167 seconds per frame the
                        // timer goes 0.02, 0.0033, -0.0133. The next decal can then come two
                        // frames later, which caps decals at one per short interval across all
                        // hits.
                        timerToCreateDecal = 0.02f;
                    }
                }
            }
        }
        return retObj;
    }

    /// <summary>
    /// Objects without RemoverBase are ignored. When the remover uses iTween, the mission event
    /// counter at index MISSION_EVENT_HIT_GRENADE is incremented before HitDead runs on it.
    /// </summary>
    public virtual void HitDead(GameObject stageObject)
    {
        RemoverBase remover_cs = stageObject.GetComponent(typeof(RemoverBase)) as RemoverBase;
        if (remover_cs != null)
        {
            if (remover_cs.isUseITween) ConstInstance.missionEventAct[MissionData.MISSION_EVENT_HIT_GRENADE]++;
            remover_cs.HitDead();
        }
        return;
    }
    /// <summary>
    /// Launches one object from GenerateStuffObject[0] at outpos toward targetPos and gives it the
    /// damage value. Without a Grenade_Remover in the clone's children, nothing beyond the LookAt
    /// is set up, and only a debug-build error is logged.
    /// </summary>
    public virtual void ThrowWeapson(Vector3 targetPos, int damage, Vector3 outpos, bool isrocket)
    {
        if (GenerateStuffObject[0] == null)
        {
            if (Debug.isDebugBuild) Debug.LogError(" *GenerateStuffObject[0] GameObject is Empty !");
        }
        else
        {
            GameObject cloneObj = (GameObject)Instantiate(GenerateStuffObject[0], outpos, Quaternion.identity);
            if (cloneObj != null)
            {
                // The clone is aimed at the target before its velocity is set, so its facing
                // matches the launch direction.
                cloneObj.transform.LookAt(targetPos);
                Grenade_Remover grenade_Remover_cs = cloneObj.GetComponentInChildren(typeof(Grenade_Remover)) as Grenade_Remover;
                if (grenade_Remover_cs != null)
                {
                    grenade_Remover_cs.SetbombDamage(damage);
                    // The Rigidbody is looked up only after a Grenade_Remover is found, searching
                    // the clone and its children.
                    Rigidbody objects_rigidbody = (Rigidbody)cloneObj.GetComponentInChildren(typeof(Rigidbody));
                    if (isrocket)
                    {
                        grenade_Remover_cs.SetRocket(isrocket);
                        // Rockets fly straight, with no gravity. Their velocity is the unit
                        // direction times ThrowStuffSpeed, so 20 units per second by default.
                        objects_rigidbody.useGravity = false;
                        objects_rigidbody.velocity = (targetPos - outpos).normalized * ThrowStuffSpeed;
                    }
                    else
                    {
                        // The height factor uses the target's world y, not its height above
                        // outpos, and is clamped to [-0.6, 1.4]. A y of 5 gives 0.5 and a speed of
                        // 20 + 6.5 = 26.5. A y of 30 clamps to 1.4 and gives 38.2, and a y of -10
                        // clamps to -0.6 and gives 12.2.
                        float upper_pow = targetPos.y / 10;
                        if (upper_pow < -0.6f) upper_pow = -0.6f;
                        else if (upper_pow > 1.4f) upper_pow = 1.4f;
                        // Adding 0.18 upward to the unit direction raises the launch angle and
                        // makes the vector a little longer than 1. For a level throw it is about
                        // 1.016, so the real speed is slightly above the computed factor.
                        objects_rigidbody.velocity = ((targetPos - outpos).normalized + new Vector3(0.0f, 0.18f, 0.0f)) * (ThrowStuffSpeed + 13 * upper_pow);
                        // A fixed spin about the x and z axes is added to the thrown object.
                        objects_rigidbody.AddTorque(5, 0, 5);
                    }
                }
                else if (Debug.isDebugBuild) Debug.LogError(" *Grenade_Remover Script is Empty !");
            }
        }
    }
    /// <summary>
    /// Builds each path as "Prefab/particles/WeaponEffect/" + base name + suffix, for example
    /// "particle_wood_low" when the suffix is "_low". Resources.Load returns null for a missing
    /// asset, so that field becomes null and HitGameObject and Awake then skip that effect. The
    /// water prefabs are named water1 and water2.
    /// </summary>
    public virtual void loadDynamicResource(string _low_word)
    {
        woodParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_wood" + _low_word);
        metalParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_metal" + _low_word);
        concreteParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_concrete" + _low_word);
        bloodParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_blood" + _low_word);
        snowParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_snow" + _low_word);
        clothParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_cloth" + _low_word);
        grassParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_grass" + _low_word);
        roofParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_roof" + _low_word);
        strawParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_straw" + _low_word);
        treeParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_tree" + _low_word);
        waterParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_water1" + _low_word);
        water2Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_water2" + _low_word);
        leafParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_leaf" + _low_word);
        dustParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_dust" + _low_word);
        bambooParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_bamboo" + _low_word);
        paperParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_paper" + _low_word);
        glassParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_glass" + _low_word);
        glassLParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_window glass_L" + _low_word);
        glassSParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_window glass_S" + _low_word);
        giftParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_gift" + _low_word);
        desertParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_desert" + _low_word);
        criticalParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_critical" + _low_word);
    }

    /// <summary>
    /// Must run before any hit is processed, since it loads every particle prefab this class
    /// spawns. Loading in Awake rather than Start means the prefabs exist before any other
    /// component's Start.
    /// </summary>
    public virtual void Awake()
    {
        string resource_Low = null;
        GameObject cloneObj = null;
        Vector3 pos = new Vector3(0, 0, 30);
        AudioDynamicObjectOnStart resource_dynamic;


        effectLevel = ConstInstance.getEffectLevel();
        // Only Effect_Level.High uses the full prefabs. Every other level loads the "_low"
        // variants.
        resource_Low = (effectLevel == Effect_Level.High) ? string.Empty : "_low";

        loadDynamicResource(resource_Low);
        


        // These four prefabs have no "_low" variant and are loaded after the others. They are also
        // not part of the spawn-on-Awake list below.
        helmetParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_helmet");
        powerUpParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_beverages");
        medicParticle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_medic");
        helmet2Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "particle_helmet_2");


        
        // Each loaded surface prefab and the critical prefab gets one instance created through
        // EffectAmountManager.addObject at (0,0,30) with no rotation. Prefabs that failed to load
        // are skipped.
        if (woodParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Wood, woodParticle, pos, Quaternion.identity);
            // An empty suffix means the High effect level. Only then is SetTurnOff(true) called on
            // the AudioDynamicObjectOnStart of each Awake-spawned instance that has one.
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (metalParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Metal, metalParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (concreteParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Concrete, concreteParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (snowParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Snow, snowParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (bloodParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Blood, bloodParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (clothParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Cloth, clothParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (grassParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Grass, grassParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (roofParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Roof, roofParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (strawParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Straw, strawParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (treeParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Tree, treeParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (waterParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Water, waterParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (water2Particle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Water2, water2Particle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (leafParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Leaf, leafParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (dustParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Dust, dustParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (bambooParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Bamboo, bambooParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (paperParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Paper, paperParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (glassParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Glass, glassParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (glassLParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.GlassL, glassLParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (glassSParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.GlassS, glassSParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (giftParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Gift, giftParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (desertParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Desert, desertParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        if (criticalParticle)
        {
            cloneObj = EffectAmountManager.addObject((int)EFFECTKIND.Critical, criticalParticle, pos, Quaternion.identity);
            if (resource_Low == string.Empty)
            {
                resource_dynamic = cloneObj.GetComponent<AudioDynamicObjectOnStart>();
                if (resource_dynamic != null) resource_dynamic.SetTurnOff(true);
            }
        }
        
    }

    /// <summary>
    /// The game control comes from ConstInstance at Start rather than Awake. HitGameObject uses it
    /// for the power-up critical check and for range-target hurt numbers.
    /// </summary>
    public virtual void Start()
    {
        gameControl = ConstInstance.gameControl;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Runs every frame without a lower bound, so after a long idle the timer is far below zero
        // and the next decal is allowed at once.
        timerToCreateDecal -= Time.deltaTime;
    }

    /// <summary>
    /// Linear scan that compares references, so adding the same ModelHP twice keeps one entry. The
    /// cost grows with the number of distinct models hit since the last clear.
    /// </summary>
    public virtual void addHPScriptArray(ModelHP _obj)
    {
        int i;
        bool is_con = true;
        for (i = 0; i < saveHPScriptArray.length; i++)
            if (saveHPScriptArray[i] == _obj)
            {
                is_con = false;
                break;
            }
        if (is_con) saveHPScriptArray.Add(_obj);      
    }

    /// <summary>
    /// Besides emptying the list, this sets the decal timer to -0.1 so the next qualifying hit can
    /// place a decal right away. Hit flags are not reset here, so updateHPScriptArray must run
    /// first if models should be hittable again.
    /// </summary>
    public virtual void clearHPScriptArray()
    {
        saveHPScriptArray.Clear();
        timerToCreateDecal = -0.1f;

    }

    /// <summary>
    /// Clears the hit flag on every saved model so they can take hits again. The list itself is
    /// kept, so repeated calls reset the same models until clearHPScriptArray runs.
    /// </summary>
    public virtual void updateHPScriptArray()
    {
        int i;
        for (i = 0; i < saveHPScriptArray.length; i++)
        {
            // The cast result is tested through UnityEngine.Object's bool conversion. That
            // conversion is false for null and for destroyed components, so models destroyed since
            // they were saved are skipped.
            if (saveHPScriptArray[i] as ModelHP)
            {
                ModelHP modelHP = saveHPScriptArray[i] as ModelHP;
                modelHP.setIsHit(false);
            }
        }
    }
    public virtual void Main() { }
}
