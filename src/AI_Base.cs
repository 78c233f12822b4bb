/*
 * Base behaviour for an enemy AI: it walks the character along a group of EnemyWayPoint objects
 * ordered by stepID, moves it with a CharacterController or by setting the transform directly,
 * turns attacks on and off from left and right flags, counts down a timed flash stun, and routes
 * damage to the player or to another ModelHP. The player transform and GameControl are static, so
 * every AI instance shares them, and the first Start that finds ConstInstance.gameControl fills
 * them. The calls must come in order: setProfile before setAIData, and setWayPoint before Start or
 * any waypoint search, since Find returns null until the group is loaded. PickNextWaypoint or
 * setWaypoint must also run before the do*Move methods, which read curWayPoint and the stored
 * target position. Subclasses supply the behaviour by overriding the empty do_* states and hooks
 * at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class AI_Base : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Shared by all instances; only the first Start that sees ConstInstance.gameControl assigns
    /// it, and each later Start copies it into target.
    /// </summary>
    [NonSerialized]
    protected static UnityEngine.Transform target_Player;
    [NonSerialized]
    protected static GameControl gameControl;

    // AI data from LevelData
    protected Array AI_Data;
    /// <summary>
    /// Filled only when the level's AI data has more than one entry, and AI_Attack_Action only when
    /// it has more than two; otherwise each stays null.
    /// </summary>
    protected Array AI_Attack_Wait_Action;
    protected Array AI_Attack_Action;

    // Data Info now in use
    protected float[] temp_data;
    protected float[] temp_wait_action;
    protected float[] temp_attack_action;
    protected int last_action;
    protected Array tempArray;

    // Current target
    protected UnityEngine.Transform target;
    /// <summary>
    /// enemyWayPointID picks the group in EnemyWayPoint.waypointHashtable; enemyWayPointStepID
    /// picks a point inside that group by its stepID.
    /// </summary>
    public int enemyWayPointID;
    public int enemyWayPointStepID;

    [UnityEngine.HideInInspector]
    public EnemyWayPoint curWayPoint;
    /// <summary>
    /// Set by setWaypoint, possibly shifted by randomRange; GetUpMove and GetDownMove also use its
    /// y as their stop height.
    /// </summary>
    protected UnityEngine.Vector3 target_waypointPosition;
    /// <summary>
    /// Captured in setWaypoint from the current position and passed as the start argument of every
    /// do*Move call.
    /// </summary>
    protected UnityEngine.Vector3 start_waypointPosition;
    /// <summary>
    /// Kept so that a Follow_Camera waypoint can be chased at its live position plus the same
    /// offset on every frame.
    /// </summary>
    protected UnityEngine.Vector3 randomRange;

    /// <summary>
    /// True means travel toward lower step IDs. setWayPoint, FindReturnPointID and
    /// FindNearestReturnPointID set it, and PickNextWaypoint reads it.
    /// </summary>
    protected bool isReverse;
    /// <summary>
    /// The points of the current group, copied in setWayPoint. Find returns null while this is
    /// null, but FindNext, FindEnd, FindReturnPointID and isEndPoint loop over it with no null
    /// check.
    /// </summary>
    protected Array waypointGroup;

    public int NpcID; // Characters Store ID
    /// <summary>
    /// Only index 2 is read here, by setAIData.
    /// </summary>
    protected int[] Npc_Profile_Data; // Character's Profile Data
    protected AIAnimation_Base aiAnimation; // Character's Animation Script
    protected float rotationSpeed = 15; // How quickly character rotates to face new travelling direction
    protected float attackRange = 30; // Range where character can stop, look at player and attack
    /// <summary>
    /// MoveTowards treats any remaining distance below this as already arrived.
    /// </summary>
    protected float minumumStopRange = 0.02f;

    protected bool isPaused;

    public bool isflashable = true;
    public bool isFlashed;
    public bool isFlashResume;
    protected bool isFlashedReset;
    protected float flashTime;
    /// <summary>
    /// Lower bound of a flash duration in seconds; the constructor sets it to 2.
    /// </summary>
    public int flashedTimeMin;
    /// <summary>
    /// Subtracted from each requested flash time before the minimum is applied.
    /// </summary>
    public int flashedTimeReduction;
    /// <summary>
    /// preStatus and preAction are reset to -1 when a new flash starts, but not when a running
    /// flash is extended.
    /// </summary>
    protected int preStatus;
    protected int preAction;

    protected bool isLookTarget;
    protected bool isContinuedLook;

    protected bool isDynamic;
    /// <summary>
    /// Starts at 1 and is replaced in Start by GameObjectMove.moveDistance when isDynamic is set;
    /// MoveTowards uses it in its overshoot check.
    /// </summary>
    protected float dynamicSpeed = 1;

    protected bool isAttackableRight;
    protected bool isAttackableLeft;

    protected int currentSpeedIdx;

    /// <summary>
    /// Stored as a fraction, so a weight of 25 becomes 0.25.
    /// </summary>
    protected float waveAttackHostageWeight;

    protected ModelHP hpScript;

    protected UnityEngine.CharacterController characterController;

    public AI_Base()
    {
        flashedTimeMin = 2;
    }

    public virtual void Awake()
    {
        // Caches the CharacterController early; MoveTowards and setCharacterController call
        // checkCharacterController again in case it was still missing.
        checkCharacterController();
    }

    public virtual void Start()
    {
        // Load Player's asset
        if (target_Player == null && ConstInstance.gameControl)
        {
            target_Player = ConstInstance.gameControl.transform;
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "-> AI_Base Start () target = " + target + ", target_Player = " + target_Player);
            gameControl = ConstInstance.gameControl as GameControl;
        }
        // Any target given through setTarget before Start is replaced by the shared player here.
        target = target_Player;

        // aiAnimation is used below and in the move and flash code without null checks, so the
        // object needs an AIAnimation_Base component.
        aiAnimation = GetComponent(typeof(AIAnimation_Base)) as AIAnimation_Base;
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "-> AI_Base Start () aiAnimation = " + aiAnimation);

        // Find returns null unless setWayPoint loaded the group first, and in that case the
        // position is left as it is.
        curWayPoint = Find(enemyWayPointID, enemyWayPointStepID);
        if (curWayPoint)
        {
            // Snaps x and z onto the waypoint, but raises y by shiftHeight from the current height
            // instead of copying the waypoint's y.
            var position = transform.position;
            position.x = curWayPoint.transform.position.x;
            position.z = curWayPoint.transform.position.z;
            position.y = position.y + curWayPoint.shiftHeight;
            transform.position = position;
        }

        if (target)
        {
            if (isLookTarget) transform.LookAt(target);
            if (aiAnimation.hasModelAnimation) aiAnimation.SetLookAtTarget(target);
            if (aiAnimation.hasModelAnimation) aiAnimation.SetLookAtTarget(false);
            if (aiAnimation.modelBody) aiAnimation.setTarget(target);
        }

        hpScript = GetComponent("ModelHP") as ModelHP;
        // setDynamic must run before Start for this branch to apply, and it needs a main camera
        // that carries a GameObjectMove.
        if (isDynamic)
        {
            var gc = UnityEngine.Camera.main.GetComponent(typeof(GameObjectMove)) as GameObjectMove;
            this.dynamicSpeed = gc.moveDistance;

        }
    }

    /// <summary>
    /// Subclasses override this; the pause check only stops the base body.
    /// </summary>
    public virtual void Update()
    {
        if (isPaused) return;
    }

    public virtual void checkCharacterController()
    {
        if (characterController == null) characterController = GetComponent(typeof(UnityEngine.CharacterController)) as UnityEngine.CharacterController;
    }

    public virtual void checkTarget()
    {
        if (!target) target = target_Player;
    }

    public virtual void setTarget(UnityEngine.Transform _target)
    {
        this.target = _target;
    }

    /// <summary>
    /// Compares the combined attack state before and after changing one side, so start_Attack and
    /// stop_Attack fire only on a change. For example, if the right side is already attackable,
    /// enabling the left side calls nothing.
    /// </summary>
    public virtual void setAttack(bool _isAttackable, bool isLeft)
    {
        var attackable = checkAttackable();

        if (isLeft) this.isAttackableLeft = _isAttackable;
        else this.isAttackableRight = _isAttackable;

        if (!attackable && checkAttackable())
        {
            start_Attack();
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "-> start Attack");
        }
        else if (attackable && !checkAttackable())
        {
            stop_Attack();
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "-> stop Attack");
        }
    }

    /// <summary>
    /// The right flag counts only when there is no current waypoint or that waypoint enables its
    /// right attack area; if it does not count, the left flag is tried with the left area.
    /// </summary>
    public virtual bool checkAttackable()
    {

        bool attackable = isAttackableRight;
        if (attackable)
        {
            attackable = !curWayPoint || curWayPoint.enabled_RAttackArea;
        }

        if (!attackable)
        {
            attackable = isAttackableLeft;
            if (attackable)
            {
                attackable = !curWayPoint || curWayPoint.enabled_LAttackArea;
            }

        }
        return attackable;
    }

    public virtual void resetAttackStatus()
    {
        this.isAttackableRight = false;
        this.isAttackableLeft = false;
    }

    public virtual void start_Attack()
    {
        return;

    }

    public virtual void stop_Attack()
    {
        return;

    }

    public virtual void setDynamic(bool _isDynamic)
    {
        this.isDynamic = _isDynamic;
    }

    public virtual void setLook(bool _isLookTarget, bool _isContinuedLook)
    {
        this.isLookTarget = _isLookTarget;
        this.isContinuedLook = _isContinuedLook;
    }

    public virtual void setProfile(int[] npc_profile_data)
    {
        this.Npc_Profile_Data = npc_profile_data;
    }

    /// <summary>
    /// Runs Start again and then the animation script's Start, so changes to target, waypoint or
    /// dynamic settings take effect.
    /// </summary>
    public virtual void setStart()
    {
        Start();
        aiAnimation.Start();
    }

    /// <summary>
    /// setProfile must run first, because Npc_Profile_Data[2] is passed to LevelData.getAIData
    /// together with the AI index. Each entry that is present is wrapped as the only element of a
    /// new Array.
    /// </summary>
    public virtual void setAIData(int AI_Idx)
    {
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "->AI_Base setAIData()");

        var tempAIData = LevelData.getAIData(Npc_Profile_Data[2], AI_Idx);
        AI_Data = new Array(new object[] { tempAIData[0] });
        if (tempAIData.length > 1) AI_Attack_Wait_Action = new Array(new object[] { tempAIData[1] });
        if (tempAIData.length > 2) AI_Attack_Action = new Array(new object[] { tempAIData[2] });
    }

    /// <summary>
    /// Integer percent to fraction; 40 gives 0.4.
    /// </summary>
    public virtual void setWaveAttackHostageWeight(int weight) { this.waveAttackHostageWeight = weight / 100.0f; }

    /// <summary>
    /// Splits the packed index into a group ID and a step ID. Starting at any step other than 0
    /// means starting in reverse. The group must exist in waypointHashtable, since its entry is
    /// enumerated directly.
    /// </summary>
    public virtual void setWayPoint(int pointIdx)
    {
        enemyWayPointID = EnemyWayPoint.getPointID(pointIdx);
        enemyWayPointStepID = EnemyWayPoint.getStepID(pointIdx);
        isReverse = enemyWayPointStepID != 0;

        waypointGroup = new Array();
        EnemyWayPoint each;
        foreach (var item in (IEnumerable)EnemyWayPoint.waypointHashtable[enemyWayPointID])
        {
            each = (EnemyWayPoint)item;
            waypointGroup.Add(each);
        }
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("setWayPoint waypointGroup = " + waypointGroup);
    }

    /// <summary>
    /// Packs the current group and step IDs back into one index, the reverse of setWayPoint's
    /// split.
    /// </summary>
    public virtual int getWayPointIdx()
    {
        var pointIdx = EnemyWayPoint.getPointIdx(enemyWayPointID, enemyWayPointStepID);
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("getWayPoint pointIdx = " + pointIdx);
        return pointIdx;
    }

    /// <summary>
    /// continueFind is false, so at the end of the path the search wraps: forward past the last
    /// step goes back to step 0, and reverse past step 0 goes to FindEnd.
    /// </summary>
    public virtual void PickNextWaypoint(bool useRange)
    {
        curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
        setWaypoint(useRange);
    }

    public virtual void setWaypoint(bool useRange) { setWaypoint(useRange, true); }
    /// <summary>
    /// Records the starting position and, when a waypoint is current, adopts its stepID and
    /// position. The random offset lies on the line from the waypoint toward the character, up to
    /// randomRange either way. With randomRange 2, a positive draw ends short of the point and a
    /// negative one ends past it. With no waypoint, only the start position changes.
    /// </summary>
    public virtual void setWaypoint(bool useRange, bool lookAtTarget)
    {
        start_waypointPosition = transform.position;
        if (curWayPoint)
        {

            enemyWayPointStepID = curWayPoint.stepID;

            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "->PickNextWaypoint curWayPoint = " + curWayPoint);
            target_waypointPosition = curWayPoint.transform.position;
            if (useRange)
            {
                randomRange = (transform.position - target_waypointPosition).normalized * UnityEngine.Random.Range(-curWayPoint.randomRange, curWayPoint.randomRange);
                target_waypointPosition += randomRange;
            }
            else randomRange = UnityEngine.Vector3.zero;
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError(name + "->setWaypoint() curWayPoint is null!");
        }
    }

    public virtual int FindNextID(int pointID, int stepID) { return FindNextID(pointID, stepID, false); }
    /// <summary>
    /// Reads .stepID from the result directly, so it relies on FindNext returning a point.
    /// </summary>
    public virtual int FindNextID(int pointID, int stepID, bool reverse) { return FindNext(pointID, stepID, reverse).stepID; }

    public virtual EnemyWayPoint FindNext(int pointID, int stepID) { return FindNext(pointID, stepID, false, false); }
    public virtual EnemyWayPoint FindNext(int pointID, int stepID, bool reverse) { return FindNext(pointID, stepID, reverse, false); }
    /// <summary>
    /// Picks the nearest stepID strictly above (forward) or below (reverse) the given one, using 99
    /// and -1 as "none found". Forward steps of 99 or more are never chosen. With steps 0, 2 and 5
    /// and a current step of 2, forward gives 5 and reverse gives 0. From 5 forward, continueFind
    /// searches backward and finds 2; without it the search wraps to step 0.
    /// </summary>
    public virtual EnemyWayPoint FindNext(int pointID, int stepID, bool reverse, bool continueFind)
    {
        EnemyWayPoint newPoint = null;
        var winStepID = reverse ? -1 : 99;
        EnemyWayPoint each;

        foreach (var item in waypointGroup)
        {
            each = (EnemyWayPoint)item;

            bool found;
            if (reverse)
            {
                found = each.stepID < stepID && each.stepID > winStepID;
            }
            else
            {
                found = each.stepID > stepID && each.stepID < winStepID;
            }
            if (found)
            {
                winStepID = each.stepID;
                newPoint = each;
            }
        }
        if (winStepID != (reverse ? -1 : 99))
        {
            return newPoint;
        }
        else if (continueFind)
        {
            return FindNext(pointID, stepID, !reverse, false);
        }
        else
        {
            return reverse ? FindEnd(pointID) : Find(pointID, 0);
        }
    }

    /// <summary>
    /// Same search, but it only considers points whose flag_Dodge_Setting equals movingStatus, and
    /// when nothing matches and continueFind is false it returns the current step's own point
    /// instead of wrapping.
    /// </summary>
    public virtual EnemyWayPoint FindNext(int pointID, int stepID, bool reverse, bool continueFind, int movingStatus)
    {
        EnemyWayPoint newPoint = null;
        var winStepID = reverse ? -1 : 99;
        EnemyWayPoint each;

        foreach (var item in waypointGroup)
        {
            each = (EnemyWayPoint)item;
            if (each.flag_Dodge_Setting == movingStatus)
            {
                bool found;
                if (reverse)
                {
                    found = each.stepID < stepID && each.stepID > winStepID;
                }
                else
                {
                    found = each.stepID > stepID && each.stepID < winStepID;
                }
                if (found)
                {
                    winStepID = each.stepID;
                    newPoint = each;
                }
            }
        }
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("FindNext closestID = " + winStepID);
        if (winStepID != (reverse ? -1 : 99))
        {
            return newPoint;
        }
        else if (continueFind)
        {
            return FindNext(pointID, stepID, !reverse, false, movingStatus);
        }
        else
        {
            return Find(pointID, stepID);
        }
    }

    public virtual EnemyWayPoint FindEnd(int pointID) { return FindEnd(pointID, false); }
    /// <summary>
    /// Forward mode returns the point with the highest stepID above 0. If the group only has step
    /// 0, no point beats the starting value of 0 and the result is null.
    /// </summary>
    public virtual EnemyWayPoint FindEnd(int pointID, bool reverse)
    {
        if (reverse)
        {
            return Find(pointID, 0);
        }
        else
        {
            EnemyWayPoint newPoint = null;
            int winStepID = 0;
            EnemyWayPoint each;

            foreach (var item in waypointGroup)
            {
                each = (EnemyWayPoint)item;

                if (each.stepID > winStepID)
                {
                    winStepID = each.stepID;
                    newPoint = each;
                }
            }
            return newPoint;
        }
    }

    /// <summary>
    /// Looks only at turn points, exit points, and a two-way step 0, and returns the nearest such
    /// step beyond returnPointID in the given direction. When none exists it returns returnPointID
    /// unchanged and, as a side effect, flips isReverse.
    /// </summary>
    public virtual int FindReturnPointID(int returnPointID, bool reverse)
    {

        var winStepID = reverse ? -1 : 99;
        EnemyWayPoint each;

        foreach (var item in waypointGroup)
        {
            each = (EnemyWayPoint)item;

            if (each.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT || each.Exit_Point || (each.stepID == 0 && each.TwoWay_Support))
            {
                bool found;
                if (reverse)
                {
                    found = each.stepID < returnPointID && each.stepID > winStepID;
                }
                else
                {
                    found = each.stepID > returnPointID && each.stepID < winStepID;
                }

                if (found)
                {
                    winStepID = each.stepID;
                }
            }
        }

        if (winStepID == (reverse ? -1 : 99))
        {
            winStepID = returnPointID;
            isReverse = !isReverse;
        }
        return winStepID;
    }

    public virtual int FindNearestReturnPointID()
    {
        var desPoint1 = FindReturnPointID(enemyWayPointStepID, true);
        var desPoint2 = FindReturnPointID(enemyWayPointStepID, false);

        int desPoint;

        if (desPoint1 == enemyWayPointStepID) desPoint = desPoint2;
        else if (desPoint2 == enemyWayPointStepID) desPoint = desPoint1;
        else desPoint = UnityEngine.Mathf.Abs(desPoint1 - enemyWayPointStepID) > UnityEngine.Mathf.Abs(desPoint2 - enemyWayPointStepID) ? desPoint2 : desPoint1;

        isReverse = (desPoint < enemyWayPointStepID);

        return desPoint;
    }

    public virtual EnemyWayPoint Find(int pointIdx) { return Find(EnemyWayPoint.getPointID(pointIdx), EnemyWayPoint.getStepID(pointIdx)); }
    /// <summary>
    /// pointID is ignored; the first point in the loaded group with a matching stepID is returned,
    /// or null if there is none or the group is not loaded.
    /// </summary>
    public virtual EnemyWayPoint Find(int pointID, int stepID)
    {

        if (waypointGroup != null)
        {
            EnemyWayPoint each;
            foreach (var item in waypointGroup)
            {
                each = (EnemyWayPoint)item;
                if (each.stepID == stepID)
                {
                    return each;
                }
            }
        }
        return null;
    }
    public virtual bool isEndPoint(int pointID, int stepID) { return isEndPoint(pointID, stepID, false); }
    /// <summary>
    /// In reverse only step 0 is an end. Forward, a step is the end when no point in the group has
    /// a higher stepID.
    /// </summary>
    public virtual bool isEndPoint(int pointID, int stepID, bool reverse)
    {
        if (reverse)
        {
            return stepID == 0;
        }
        else
        {
            foreach (var item in waypointGroup)
            {
                var each = (EnemyWayPoint)item;
                if (each.stepID > stepID)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// MoveTowards returns true while still travelling, so the negation means arrived. A
    /// Follow_Camera waypoint is chased at its live position plus the stored offset; otherwise the
    /// fixed target from setWaypoint is used.
    /// </summary>
    public virtual bool doMove(float speed)
    {
        var arrived =
            !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ?
            target_waypointPosition : curWayPoint.transform.position + randomRange, speed, true, true, true, true);
        return arrived;
    }
    /// <summary>
    /// Like doMove, but the caller decides whether stopping also sets the animation speed to 0.
    /// </summary>
    public virtual bool doHideMove(float speed, bool changeAction)
    {
        var arrived =
            !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ?
            target_waypointPosition : curWayPoint.transform.position + randomRange, speed, true, true, true, changeAction);
        return arrived;
    }
    /// <summary>
    /// checkAngle is off, so the character moves at full speed whatever its facing, and arrival
    /// never sets the animation speed to 0.
    /// </summary>
    public virtual bool doTurnMove(float speed)
    {
        var arrived =
            !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ?
            target_waypointPosition : curWayPoint.transform.position + randomRange, speed, true, true, false, false);
        return arrived;
    }
    public virtual bool doMove(float speed, bool checkAngle)
    {
        var arrived =
            !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ?
            target_waypointPosition : curWayPoint.transform.position + randomRange, speed, true, true, checkAngle, true);
        return arrived;
    }

    /// <summary>
    /// Moves in full 3D without gravity, so the height difference to the target is travelled too.
    /// </summary>
    public virtual bool do3DMove(float speed)
    {
        var arrived = !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ? target_waypointPosition : curWayPoint.transform.position + randomRange, speed, false, false);
        return arrived;
    }

    // Check if AI can see the player
    public virtual bool CanSeeTarget()
    {
        checkTarget();

        UnityEngine.RaycastHit hit;
        // True only within attackRange and when the first collider hit on the straight line is the
        // target itself; a blocked line or no hit gives false.
        return (UnityEngine.Vector3.Distance(transform.position, target.position) <= attackRange) && (UnityEngine.Physics.Linecast(transform.position, target.position, out hit) && hit.transform == target);
    }

    public virtual void AttackPlayer()
    {
        return;
    }

    // Rotate towards a particular position
    public virtual void RotateTowards(UnityEngine.Vector3 position)
    {
        // Direction to move
        UnityEngine.Vector3 dir = position - transform.position;
        // Flattening the direction keeps the rotation to yaw only.
        dir.y = 0;

        // Only if there's a significant difference in rotation
        if (dir.magnitude >= 0.1f)
        {
            // Work out required rotation and smooth to that position
            transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, UnityEngine.Quaternion.LookRotation(dir), rotationSpeed * UnityEngine.Time.deltaTime);

            // Make sure it's always upright on X, Z rotation
            transform.eulerAngles = new UnityEngine.Vector3(0, transform.eulerAngles.y, 0);
        }
    }

    // Smoothly rotate, but keep upright
    public virtual void SmoothLookAt(UnityEngine.Vector3 position)
    {
        // Direction to move
        UnityEngine.Vector3 dir = position - transform.position;

        // Unlike RotateTowards, the vertical part is kept and the angles are not reset, so the
        // character can pitch toward the position. The 0.1 threshold avoids rotating toward a
        // near-zero vector.
        if (dir.magnitude >= 0.1f)
        {
            // Work out required rotation and smooth to that position
            transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, UnityEngine.Quaternion.LookRotation(dir), rotationSpeed * UnityEngine.Time.deltaTime);
        }
    }

    public virtual bool MoveTowards(UnityEngine.Vector3 startPosition, UnityEngine.Vector3 targetPosition, float speed) { return MoveTowards(startPosition, targetPosition, speed, true, true, true, true); }
    public virtual bool MoveTowards(UnityEngine.Vector3 startPosition, UnityEngine.Vector3 targetPosition, float speed, bool useGravity, bool is2DMove) { return MoveTowards(startPosition, targetPosition, speed, useGravity, is2DMove, true, true); }
    /// <summary>
    /// Advances one frame toward targetPosition. It returns true while still travelling and false
    /// once it has arrived: either it was already inside minumumStopRange, or this frame's step
    /// would reach the target, in which case stopMove snaps the character onto it.
    /// </summary>
    public virtual bool MoveTowards(UnityEngine.Vector3 startPosition, UnityEngine.Vector3 targetPosition, float speed, bool useGravity, bool is2DMove, bool checkAngle, bool changeAction) {
        // Direction to move
        UnityEngine.Vector3 dir = targetPosition - transform.position;
        // In 2D mode a height difference neither counts toward the distance nor drives the
        // rotation.
        if (is2DMove) dir.y = 0;

        bool arrived = false;

        // Workout distance to move
        if (dir.magnitude < minumumStopRange)
        {
            // Lock Speed at 0 if this character is close enough to targetPosition
            if (changeAction) aiAnimation.SetSpeed(0);
            // False here means the character is already at the target.
            arrived =  false;
        }
        else
        {
            // Rotate towards the target
            transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, UnityEngine.Quaternion.LookRotation(dir), rotationSpeed * UnityEngine.Time.deltaTime);
            // Resetting x and z keeps the character upright after the slerp.
            transform.eulerAngles = new UnityEngine.Vector3(0, transform.eulerAngles.y, 0);

            UnityEngine.Vector3 walkingSpeedVector = new UnityEngine.Vector3();
            float dotValue = 0;
            if (is2DMove)
            {
                // Movement follows the character's current facing, scaled by how well that facing
                // matches the wanted direction. Facing 60 degrees off gives a dot of 0.5 and half
                // speed; facing away clamps to 0, so the character turns in place first.
                UnityEngine.Vector3 movingAngle = transform.TransformDirection(UnityEngine.Vector3.forward);
                dotValue = UnityEngine.Vector3.Dot(movingAngle, dir.normalized);
                dotValue = checkAngle ? UnityEngine.Mathf.Clamp01(dotValue) : 1;
                walkingSpeedVector = movingAngle * speed * dotValue;
            }
            else
            {
                walkingSpeedVector = dir.normalized * speed;
            }

            // Check Overmove
            UnityEngine.Vector3 dividedDir = dir +
                (!isDynamic ? UnityEngine.Vector3.zero : !curWayPoint.Follow_Camera ? UnityEngine.Vector3.zero :
                new UnityEngine.Vector3(aiAnimation.getDirection() != 0 ? -dynamicSpeed : dynamicSpeed, 0, 0))
                * UnityEngine.Time.deltaTime;
            // Arrival is declared when this frame's step reaches or passes the remaining distance.
            // For a dynamic character at a Follow_Camera waypoint, dynamicSpeed is added along x,
            // negative when getDirection is nonzero. Example: speed 4 at 0.02 s per frame is a
            // 0.08 step, so a remaining 0.05 arrives.
            if (walkingSpeedVector.magnitude * UnityEngine.Time.deltaTime >= dividedDir.magnitude) arrived = true;

            // Move the character
            checkCharacterController();
            if (characterController)
            {
                // SimpleMove takes a per-second velocity and applies gravity itself, while Move
                // takes a displacement, hence the deltaTime factor.
                if (useGravity) characterController.SimpleMove(walkingSpeedVector);
                else
                {
                    characterController.Move(walkingSpeedVector * UnityEngine.Time.deltaTime);
                    transform.position = transform.position - (walkingSpeedVector.y * UnityEngine.Physics.gravity * UnityEngine.Time.deltaTime);
                }
            }
            else
            {
                // Without a controller, the position is moved directly, and gravity is added as a
                // raw displacement each frame.
                transform.position = transform.position + walkingSpeedVector * UnityEngine.Time.deltaTime;
                if (useGravity) transform.position = transform.position + UnityEngine.Physics.gravity * UnityEngine.Time.deltaTime;
            }

            // Reports speed scaled by facing, so turning reads as slower movement; in 3D mode
            // dotValue stays 0.
            aiAnimation.SetSpeed(speed * dotValue);

            // Check is arrived
            if (arrived)
            {
                // Snaps onto the target and flips the result, so callers see false as arrival.
                stopMove(targetPosition, is2DMove, changeAction);
                arrived = false;
            }
            else arrived = true;
        }

        return arrived;
    }

    /// <summary>
    /// Places the character exactly on the target's x and z, and on its y as well in 3D mode; the
    /// animation speed is zeroed only when changeAction is set.
    /// </summary>
    public virtual void stopMove(UnityEngine.Vector3 targetPosition, bool is2DMove, bool changeAction) {
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(name + "-> MoveTowards : Run over WayPoint!!!");

        //Stop Moving, Idle
        if (changeAction) aiAnimation.SetSpeed(0);
        var position = transform.position;
        position.x = targetPosition.x;
        position.z = targetPosition.z;
        if (!is2DMove) position.y = targetPosition.y;
        transform.position = position;
    }

    /// <summary>
    /// In this class only the base Update reads isPaused.
    /// </summary>
    public virtual void Pause()
    {
        isPaused = true;
    }

    public virtual void Resume()
    {
        isPaused = false;
    }

    public virtual void do_DEAD()
    {
        // Destroys this component only; the GameObject and its other components remain.
        UnityEngine.Object.Destroy(this);
    }

    public virtual int getHP()
    {
        // The HP value is cast to int, so any fraction is dropped.
        return (int)hpScript.getHP();
    }

    /// <summary>
    /// Ignored when the character cannot be flashed. The duration is max(time -
    /// flashedTimeReduction, flashedTimeMin): with a reduction of 1 and a minimum of 2, a time of 5
    /// gives 4 and a time of 2 gives 2. Any attack in progress is broken off.
    /// </summary>
    public virtual void setFlashTime(float time)
    {
        if (isflashable == false) return;

        if (!isFlashed)
        {
            preStatus = -1;
            preAction = -1;
        }
        isFlashed = true;
        isFlashedReset = true;
        isFlashResume = false;
        flashTime = UnityEngine.Mathf.Max(time - flashedTimeReduction, flashedTimeMin);

        if (aiAnimation) aiAnimation.breakAttack();
    }

    /// <summary>
    /// Meant to be called each frame. Once the remaining time is 1 second or less, the flashed
    /// action's state is played a single time, guarded by isFlashResume; at 0 the flash ends, but
    /// isFlashedReset stays set until resetFlashStatus.
    /// </summary>
    public virtual void updateFlashStatus()
    {
        if (isFlashed)
        {
            flashTime -= UnityEngine.Time.deltaTime;
            if (flashTime <= 0)
            {
                flashTime = 0;
                isFlashed = false;
            }
            else if (!isFlashResume && flashTime <= 1)
            {
                isFlashResume = true;
                aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashedAction()), 1, false);
            }
        }
    }

    /// <summary>
    /// Clears every flash field and plays the flash-resume action's state.
    /// </summary>
    public virtual void resetFlashStatus()
    {
        isFlashed = false;
        isFlashedReset = false;
        isFlashResume = false;
        flashTime = 0;
        aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashResumeAction()), 0f, true);
    }

    public virtual bool Stop()
    {
        return false;
    }

    public virtual void setAnimatePhysics(bool OnOff)
    {
        aiAnimation.setAnimatePhysics(OnOff);
    }

    /// <summary>
    /// Damage to a target tagged Player goes through the shared GameControl; any other target must
    /// carry a ModelHP.
    /// </summary>
    public virtual void applyDamage(float _damage)
    {
        checkTarget();
        if (target.gameObject.tag == "Player") gameControl.applyDamage(_damage);
        else
        {
            var enemyHp = target.GetComponent("ModelHP") as ModelHP;
            enemyHp.applyDamage(_damage);
        }
    }

    public virtual void applyStageHitPoint(int _mode)
    {
        // Modes 0 and 4 cause no stage hit; every other mode reports one to GameControl.
        switch (_mode)
        {
            case 0:
                break;
            case 4:
                break;
            default:
                gameControl.applyStageHitPoint();
                break;
        }
    }

    public virtual void setHurtStatus(bool canbeHurt)
    {
        hpScript.setHurtStatus(canbeHurt);
    }

    public static float[] ArrayConvertToFloat(Array _array)
    {
        // Copies the UnityScript Array into a typed array; its elements must convert to the
        // requested type.
        return (float[])_array.ToBuiltin(typeof(float));
    }

    public static int[] ArrayConvertToInt(Array _array)
    {
        return (int[])_array.ToBuiltin(typeof(int));
    }

    public virtual void Main() { }

    // The states and hooks the subclasses override. AI_Base keeps no state of its own, so the
    // states do nothing here; each subclass dispatches its ai_status to them.
    public virtual void resetActionData() { }
    /// <summary>
    /// Here this only clears action data; subclasses can add more.
    /// </summary>
    public virtual void resetALL() { resetActionData(); }
    public virtual void do_INIT() { }
    public virtual void do_ENTER() { }
    public virtual void do_FORWARD() { }
    public virtual void do_IDLE() { }
    public virtual void do_AWAKE() { }
    public virtual void do_SELECT_POSTURE() { }
    public virtual void do_SELECT_TARGET() { }
    public virtual void do_WAIT_ATTACK() { }
    public virtual void do_ATTACK() { }
    public virtual void do_DODGE() { }
    public virtual void do_SHIFT_DEFENCE() { }
    public virtual void do_LOAD() { }
    public virtual void do_RELOAD() { }
    public virtual void do_SUPPLY() { }
    public virtual void do_ACTION() { }
    public virtual void do_WITHDRAW() { }
    public virtual void setWITHDRAW() { }
    public virtual void do_RUNAWAY() { }
    public virtual void do_FLASH() { }
    public virtual void do_INTERRUPT() { }
    public virtual void do_FIGHTOFF() { }
    public virtual void do_SwitchAIMode() { }
    public virtual void goNext() { }
    public virtual void skipOneAttack() { }
    public virtual void getNextPoint() { }
    public virtual void OnDestroy() { }

    // Boss hooks: ModelHP calls the hit, interrupt and start events through its HPEvent delegates.
    public virtual bool canChangeAIMode() { return false; }
    public virtual void getHitEvent() { }
    public virtual void getInterruptEvent() { }
    public virtual void startAI() { }
    public virtual void checkHP() { }
    public virtual void changeAIMode() { }
    public virtual void resetAIMode() { }
    public virtual void resetInterruptDamage() { }

    /// <summary>
    /// Lets the controller be switched off so the do*Move and lift methods fall back to moving the
    /// transform directly.
    /// </summary>
    public virtual void setCharacterController(bool _enable)
    {
        checkCharacterController();
        if (characterController) characterController.enabled = _enable;
    }

    /// <summary>Rises straight up to the waypoint's height; true once there.</summary>
    public virtual bool GetUpMove(float speed)
    {
        var position = transform.position;
        // The clamp prevents overshoot: at y 1 with speed 2 and 0.5 s per frame, the next y is 2,
        // and it would stop at 3 if that is the target height.
        position.y = UnityEngine.Mathf.Min(position.y + speed * UnityEngine.Time.deltaTime, target_waypointPosition.y);
        transform.position = position;
        return position.y >= target_waypointPosition.y;
    }

    /// <summary>Sinks straight down to the waypoint's height; true once there.</summary>
    public virtual bool GetDownMove(float speed)
    {
        var position = transform.position;
        // Mirrors GetUpMove, clamping at the target height from above.
        position.y = UnityEngine.Mathf.Max(position.y - speed * UnityEngine.Time.deltaTime, target_waypointPosition.y);
        transform.position = position;
        return position.y <= target_waypointPosition.y;
    }

    /// <summary>Flies to the waypoint; true once there.</summary>
    public virtual bool doFlyMove(float speed) { return do3DMove(speed); }
}
