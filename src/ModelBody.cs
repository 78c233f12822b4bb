/*
 * Start builds a character from the MyModels entry chosen by index, placing a copy of each part
 * under its dummy transform and giving the head, equipment and body the materials chosen by
 * textutrIndex, then loads a weapon if useWeapon is set. SetModelIndex and SetWeaponName only
 * store values, so they change the model only when called before Start runs. LoadWeapons loads the
 * prefab from Resources and places copies under the hand dummies according to handKind.
 */
using UnityEngine;
using System;

[Serializable]
public class ModelBody : MonoBehaviour {

    public int		kind = 0;
    public int		index = 0;
    public int		textutrIndex = 0;
    [HideInInspector]
    public GameObject	headObj;//共同部件,当作装备的一种

    public MyModels[] modelObj = new MyModels[1];
    public MyHandWeapon rHandObj;
    public MyHandWeapon lHandObj;

    private HandKind	handKind = HandKind.Right;

    [HideInInspector]
    public bool			useWeapon = false;
    [HideInInspector]
    public string	gunResPath = "prefab/weapons/";
    [HideInInspector]
    public string	gunResName = "weapon_m4a1";
    [HideInInspector]
    public ModelAnimation	animationScript = null;

    virtual public void Awake()
    {
        // Looked up on this GameObject only when it was not assigned in advance.
        if (animationScript == null)
            animationScript = transform.GetComponent(typeof(ModelAnimation)) as ModelAnimation;
    }

    virtual public void Start()
    {
        //create body
        if ( index < modelObj.Length )
        {
            MyModels body = modelObj[index];
            // Only bodyMaterials is checked, and an index out of range falls back to 0, e.g.
            // textutrIndex 3 with two body materials becomes 0.
            if ( textutrIndex >= body.bodyMaterials.Length)
            {
                if (Debug.isDebugBuild)
                    Debug.LogError( " textutrIndex : " + textutrIndex + " is over of size");
                textutrIndex = 0;
            }

            for (int i = 0; i < body.obj.Length; ++i )
            {
                GameObject modelPart = GameObject.Instantiate(body.obj[i].go);
                modelPart.transform.parent = body.obj[i].dummy;
                modelPart.transform.localPosition = Vector3.zero;
                modelPart.transform.localRotation = Quaternion.identity;

                // The part type comes from the text before the first underscore, e.g.
                // "Head_01(Clone)" gives "Head" and takes the head material.
                string [] names = modelPart.name.Split('_');
                if (names.Length > 0 )
                 {
                    if ( names[0].Contains("Head") )
                    { // head
                        headObj = modelPart;
                        if ( headObj.GetComponent<Renderer>().material != body.headMaterials[textutrIndex] )
                        headObj.GetComponent<Renderer>().material = body.headMaterials[textutrIndex];
                    }
                    else
                    {
                        // Parts other than the head keep their own material when equipMaterials is
                        // empty.
                        if ( body.equipMaterials.Length > 0 && modelPart.GetComponent<Renderer>().material != body.equipMaterials[textutrIndex] )
                         modelPart.GetComponent<Renderer>().material = body.equipMaterials[textutrIndex];
                    }
                 }
            }

            if ( body.bodyRender.GetComponent<Renderer>().material != body.bodyMaterials[textutrIndex] )
                body.bodyRender.GetComponent<Renderer>().material = body.bodyMaterials[textutrIndex];
        }

        if (useWeapon)
            LoadWeapons(gunResPath, gunResName);
    }

    virtual public void Update()
    {
    }

    virtual public void SetWeaponName(string _path, string _weaponname, string _dynamicAniName)
    {
        gunResPath = _path;
        gunResName = _weaponname;

        // The weapon is loaded later by Start, not here.
        useWeapon = true;
        if ( animationScript != null )
            animationScript.SetDynamicAnimationName(_dynamicAniName);
    }

    virtual public void LoadWeapons(string _path, string _weaponname)
    {
        string path = _path + _weaponname;
        // The path is a plain concatenation, e.g. "prefab/weapons/" + "weapon_m4a1" gives
        // "prefab/weapons/weapon_m4a1".
        GameObject weapon = Resources.Load(path, typeof(GameObject)) as GameObject;

        // handKind starts as Right, so by default only this branch runs.
        if ( handKind == HandKind.Right || handKind == HandKind.TwoHand)
        {
            rHandObj.weaponObj.go = weapon;
            weapon = GameObject.Instantiate(rHandObj.weaponObj.go);
            weapon.transform.parent = rHandObj.weaponObj.dummy;
            weapon.transform.localPosition = Vector3.zero;
            weapon.transform.localRotation = Quaternion.identity;
            rHandObj.dynamicWeaponObj = weapon;
        }

        if ( handKind == HandKind.Left || handKind == HandKind.TwoHand)
        {
            // For TwoHand, weapon now holds the right-hand instance, so the left hand copies that
            // instance.
            lHandObj.weaponObj.go = weapon;
            weapon = GameObject.Instantiate(lHandObj.weaponObj.go);
            weapon.transform.parent = lHandObj.weaponObj.dummy;
            weapon.transform.localPosition = Vector3.zero;
            weapon.transform.localRotation = Quaternion.identity;
            lHandObj.dynamicWeaponObj = weapon;
        }
    }

    virtual public void SetModelIndex(int model_idx, int texture_idx)
    {
        index = model_idx;
        textutrIndex = texture_idx;
    }

    virtual public void Main()
    {
    }
}
