/*
 * Drives an enemy that rises out of the ground at a spawn waypoint, waits, attacks, and then
 * either sinks and resurfaces at another free waypoint in its NPC group or runs away. Each do_
 * method handles one value of ai_status and hands control on by setting it: INIT to FORWARD, to an
 * optional SELECT_POSTURE, then WAIT_ATTACK and ATTACK, after which goNext picks WITHDRAW or
 * RELOAD. Tuning values come from temp_data, indexed by the ITEM_ID_ constants. The hasUsed flag
 * on each EnemyWayPoint is shared by every mole, so claiming and releasing it keeps two moles off
 * one spawn point.
 */
using System;
using Boo.Lang.Runtime;
using Paladin.Util;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class AI_ENEMY_MOLE : AI_ENEMY_BASE
{
    /// <summary>
    /// init stays true until Start has placed the mole, so that getNextPoint does not clear the
    /// flag of a point this mole never held.
    /// </summary>
    public AI_ENEMY_MOLE()
    {
        init = true;
    }

    public override void Start()
    {
        base.Start();
        // If another mole already holds the assigned point, move elsewhere; otherwise claim it.
        if (curWayPoint.hasUsed)
        {
            getNextPoint();
        }
        else
        {
            curWayPoint.hasUsed = true;
        }

        init = false;
        savePos = transform.position;
        // Any CharacterController is removed; all movement in this class writes transform.position
        // directly.
        var controller = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
        if (controller)
        {
            Destroy(controller);
        }
    }

    public override void Update() => base.Update();

    public override void getNextPoint()
    {
        // Candidate point indices for this NpcID are coerced to an Array if needed, converted to
        // ints, then shuffled so the choice among free points is random.
        object npcPoints = EnemyWayPoint.NpcIDHashtable[NpcID];
        if (!(npcPoints is Array))
        {
            npcPoints = (Array)RuntimeServices.Coerce(npcPoints, typeof(Array));
        }

        var npcPointList = (Array)npcPoints;
        EnemyWayPoint enemyWayPoint = null;
        int[] pointIdxs = AI_Base.ArrayConvertToInt(npcPointList);
        pointIdxs = Utility.Shuffle(pointIdxs);
        if (Debug.isDebugBuild)
        {
            Debug.Log(name + "getNextPoint() 檢查可用出兵點");
        }

        for (var i = 0; i < pointIdxs.Length; i++)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("--> " + pointIdxs[i]);
            }

            enemyWayPoint = EnemyWayPoint.Find(pointIdxs[i]);
            if (Debug.isDebugBuild)
            {
                Debug.Log(name + "getNextPoint() 檢查點=" + enemyWayPoint.pointID + "," + enemyWayPoint.stepID);
            }

            if (Debug.isDebugBuild)
            {
                Debug.Log(name + "getNextPoint() 是否使用中=" + enemyWayPoint.hasUsed);
            }

            // The first shuffled point that is a different pointID and not held by anyone wins. If
            // none qualifies, the mole stays where it is but still faces the target and restarts
            // from STATUS_INIT.
            if (enemyWayPoint.pointID != curWayPoint.pointID && !enemyWayPoint.hasUsed)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log(name + "getNextPoint() 這是另外的 LIFT 出兵點");
                }

                setWayPoint(pointIdxs[i]);
                // When called from Start (init true), curWayPoint belongs to another mole, so its
                // flag must be left alone.
                if (!init)
                {
                    curWayPoint.hasUsed = false;
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log(name + "->找到下一點, 釋放目前標記=" + curWayPoint.pointID + "," + curWayPoint.stepID);
                    }
                }

                enemyWayPoint.hasUsed = true;
                curWayPoint = enemyWayPoint;
                // The mole jumps straight to the new point; x, z and y are each written back
                // through a copy because a Vector3 from transform.position cannot be changed in
                // place.
                var position = transform.position;
                position.x = curWayPoint.transform.position.x;
                transform.position = position;
                position = transform.position;
                position.z = curWayPoint.transform.position.z;
                transform.position = position;
                position = transform.position;
                position.y = curWayPoint.transform.position.y;
                transform.position = position;
                break;
            }
        }

        transform.LookAt(target);
        resetALL();
        ai_status = STATUS_INIT;
    }

    public override void do_INIT()
    {
        aiAnimation.setMoveAction(AIAnimation_Enemy.ANIMATION_LIFT_MOVE);
        PickNextWaypoint(false);
        aiAnimation.SetSpeed(2f);
        // Random.Range(0, 2) with ints returns 0 or 1, so kneeling has a one-in-two chance unless
        // the point's NO_KNEEL bit is set.
        if ((curWayPoint.flags_Restrict_Action & (int)Restrict_Action.NO_KNEEL) != (int)Restrict_Action.NO_KNEEL && UnityEngine.Random.Range(0, 2) == 1)
        {
            isKneel = true;
        }

        ai_status = STATUS_FORWARD;
    }

    public override void do_ENTER()
    {
    }

    public override void do_FORWARD()
    {
        // Rises at FORWARD_SPEED; on arrival a kneeling mole plays its posture first, while a
        // standing one goes straight to waiting with the animation frozen at speed 0.
        if (GetUpMove(temp_data[ITEM_ID_FORWARD_SPEED]))
        {
            if (isKneel)
            {
                ai_status = STATUS_SELECT_POSTURE;
                aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
            }
            else
            {
                ai_status = STATUS_WAIT_ATTACK;
                aiAnimation.SetSpeed(0);
            }

            aiAnimation.fixDirection(true);
            resetActionData();
        }

        if (!isInitDirection)
        {
            isInitDirection = true;
        }
    }

    public override void do_SELECT_POSTURE()
    {
        if (!aiAnimation.isPlaying())
        {
            // Waits until the posture animation has finished.
            ai_status = STATUS_WAIT_ATTACK;
        }
    }

    public override void do_WAIT_ATTACK()
    {
        checkTarget();
        RotateTowards(target.position);
        // Time is checked before it is added, so the switch to ATTACK happens on the first frame
        // after the total reaches ATTACK_WAIT_TIME.
        if (!(action_totaltime < temp_data[ITEM_ID_ATTACK_WAIT_TIME]))
        {
            resetActionData();
            ai_status = STATUS_ATTACK;
            return;
        }

        action_time += Time.deltaTime;
        action_totaltime += Time.deltaTime;
        // Steps through AI_Attack_Wait_Action: action_status 0 starts the current entry, 1 waits
        // for its animation to end and then moves to the next entry. Once the list is used up, the
        // mole only waits for the timer.
        if (action_index < AI_Attack_Wait_Action.length)
        {
            if (action_status != 0)
            {
                if (action_status != 1)
                {
                    return;
                }

                if (aiAnimation.isPlaying())
                {
                    return;
                }

                action_index++;
                action_status = 0;
                action_time = 0;
                return;
            }

            object action = AI_Attack_Wait_Action[action_index];
            if (!(action is Array))
            {
                action = (Array)RuntimeServices.Coerce(action, typeof(Array));
            }

            tempArray = (Array)action;
            temp_wait_action = AI_Base.ArrayConvertToFloat(tempArray);
            // An entry whose animation id is -1 is skipped without playing anything.
            if (temp_wait_action[0] == -1)
            {
                action_index++;
                action_status = 0;
                action_time = 0;
                return;
            }

            aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
            action_status++;
        }
    }

    public override void do_ATTACK()
    {
        checkTarget();
        RotateTowards(target.position);
        // Each ATTACK_PERIOD seconds counts as one attack; when attackCount reaches ATTACK_COUNT,
        // goNext decides what follows. For example, a count of 3 and a period of 2 give about 6
        // seconds of attacking.
        if (!(attackCount >= temp_data[ITEM_ID_ATTACK_COUNT]))
        {
            if (!(action_totaltime < temp_data[ITEM_ID_ATTACK_PERIOD]))
            {
                attackHandler = false;
                resetActionData();
                attackCount++;
                return;
            }

            action_time += Time.deltaTime;
            action_totaltime += Time.deltaTime;
            if (action_index < AI_Attack_Action.length)
            {
                if (action_status != 0)
                {
                    if (action_status != 1)
                    {
                        return;
                    }

                    // Entry layout as used here: [0] animation id, [1] seconds into the entry
                    // before it takes effect, [2] stage hit value (or shell code for a load), [3]
                    // chance of direct damage, [4] entry length, where 0 or less means until the
                    // animation ends.
                    if (temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK && !attackHandler &&
                        !(action_time < temp_attack_action[1]))
                    {
                        // Firing also destroys the object linked to the current waypoint, if there
                        // is one.
                        if (curWayPoint.destroyObject != null)
                        {
                            var destroyScript =
                                (DestroyScript)curWayPoint.destroyObject.GetComponent(typeof(DestroyScript));
                            destroyScript.destroy(0f);
                        }

                        attackHandler = true;
                        aiAnimation.fireLight();
                        // With [3] = 0.3, a roll below 0.3 (about 30%) applies weapon damage;
                        // otherwise, or when [3] is 0 or less, the stage hit value in [2] is
                        // applied.
                        if (!(temp_attack_action[3] <= 0f) && !(UnityEngine.Random.Range(0f, 1f) >= temp_attack_action[3]))
                        {
                            applyDamage(hpScript.getWeaponDamage());
                            return;
                        }

                        applyStageHitPoint((int)temp_attack_action[2]);
                        return;
                    }

                    // attackHandler makes the fire or load effect happen once per entry. On later
                    // frames both checks fail and control reaches the end-of-entry test below.
                    if (temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_LOAD && !attackHandler &&
                        !(action_time < temp_attack_action[1]))
                    {
                        // A load entry whose index 2 equals 5 ejects a shell once; any load entry
                        // is handled once, so it can end.
                        attackHandler = true;
                        if (temp_attack_action[2] == 5f)
                        {
                            aiAnimation.outShell();
                            return;
                        }
                    }
                    else
                    {
                        // The entry ends after [4] seconds when [4] is positive, or when the
                        // animation stops otherwise; advancing clears attackHandler for the next
                        // entry.
                        if (!(temp_attack_action[4] <= 0f ? !aiAnimation.isPlaying() : !(action_time < temp_attack_action[4])))
                        {
                            return;
                        }

                        action_index++;
                        action_status = 0;
                        action_time = 0;
                        attackHandler = false;
                    }

                    return;
                }

                // Starting an entry plays its animation, aims at the current target and records
                // the entry's id in last_action.
                object action = AI_Attack_Action[action_index];
                if (!(action is Array))
                {
                    action = (Array)RuntimeServices.Coerce(action, typeof(Array));
                }

                tempArray = (Array)action;
                temp_attack_action = AI_Base.ArrayConvertToFloat(tempArray);
                aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
                checkTarget();
                aiAnimation.setTarget(target);
                aiAnimation.readyFire();
                last_action = (int)temp_attack_action[0];
                action_status++;
            }
        }
        else
        {
            goNext();
        }
    }

    public override void do_RELOAD()
    {
        // After RELOAD_TIME the loop counter is cleared and the mole goes back to waiting without
        // moving.
        if (!(action_totaltime < temp_data[ITEM_ID_RELOAD_TIME]))
        {
            aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_LOAD));
            resetALL();
            attack_loop_count = 0;
            ai_status = STATUS_WAIT_ATTACK;
            return;
        }

        action_totaltime += Time.deltaTime;
    }

    public override void do_WITHDRAW()
    {
        // Sinks at WITHDRAW_SPEED; nothing else happens until the bottom is reached.
        if (!GetDownMove(temp_data[ITEM_ID_WITHDRAW_SPEED]))
        {
            return;
        }

        // While mole_count is below MOLE_COUNT the mole resurfaces at another point; otherwise it
        // runs away and frees its current point.
        if (mole_count < temp_data[ITEM_ID_MOLE_COUNT])
        {
            getNextPoint();
            return;
        }

        ai_status = STATUS_RUNAWAY;
        curWayPoint.hasUsed = false;
        if (Debug.isDebugBuild)
        {
            Debug.Log(name + "->逃脫, 釋放目前標記=" + curWayPoint.pointID + "," + curWayPoint.stepID);
        }
    }

    public override void setWITHDRAW()
    {
        // mole_count is set to MOLE_COUNT, so do_WITHDRAW escapes instead of resurfacing.
        mole_count = (int)temp_data[ITEM_ID_MOLE_COUNT];
        attack_loop_count = 0;
        ai_status = STATUS_WITHDRAW;
        aiAnimation.fixDirection(false);
        // Step 0 of the mole's waypoint is the sink target; if it cannot be found, the mole runs
        // away at once.
        curWayPoint = Find(enemyWayPointID, 0);
        aiAnimation.SetSpeed(2f);
        if (curWayPoint)
        {
            setWaypoint(false);
            return;
        }

        ai_status = STATUS_RUNAWAY;
    }

    public override void goNext()
    {
        // With ATTACK_LOOP_COUNT 3, the first two calls send the mole down to relocate and the
        // third reloads in place, adds one to mole_count and restarts the loop count in do_RELOAD.
        if (++attack_loop_count < temp_data[ITEM_ID_ATTACK_LOOP_COUNT])
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log(name + "goNext() attack_loop_count=" + attack_loop_count);
            }

            ai_status = STATUS_WITHDRAW;
            aiAnimation.fixDirection(false);
            curWayPoint = Find(enemyWayPointID, 0);
            setWaypoint(false);
            aiAnimation.SetSpeed(2);
            return;
        }

        mole_count++;
        aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
        ai_status = STATUS_RELOAD;
        resetActionData();
    }

    public override bool GetUpMove(float speed)
    {
        Vector3 position;
        // y rises by speed times deltaTime and is clamped at the target height. x and z are lerped
        // from savePos using moveCnt as t, so the sideways move ends about one second after it
        // starts. For example, at speed 2 a rise of 3 units takes 1.5 seconds.
        if (!(transform.position.y >= target_waypointPosition.y))
        {
            position = transform.position;
            position.y = transform.position.y + (speed * Time.deltaTime);
            transform.position = position;
            if (!(transform.position.y < target_waypointPosition.y))
            {
                position = transform.position;
                position.y = target_waypointPosition.y;
                transform.position = position;
            }
        }

        // savePos is captured only when a move starts (moveCnt 0), so the lerp has a fixed start.
        if (moveCnt == 0f)
        {
            savePos = transform.position;
        }

        position = transform.position;
        position.x = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
        transform.position = position;
        position = transform.position;
        position.z = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
        transform.position = position;
        moveCnt += Time.deltaTime;
        // On arrival the mole snaps to the exact target and moveCnt is reset for the next move; if
        // y was already at or above the target, the first call returns true.
        if (!(transform.position.y < target_waypointPosition.y))
        {
            moveCnt = 0f;
            transform.position = target_waypointPosition;
            return true;
        }

        return false;
    }

    public override bool GetDownMove(float speed)
    {
        Vector3 position;
        // Mirror of GetUpMove: y falls and is clamped at the target height, with the same x/z lerp
        // and snap.
        if (!(transform.position.y <= target_waypointPosition.y))
        {
            position = transform.position;
            position.y = transform.position.y - (speed * Time.deltaTime);
            transform.position = position;
            if (!(transform.position.y > target_waypointPosition.y))
            {
                position = transform.position;
                position.y = target_waypointPosition.y;
                transform.position = position;
            }
        }

        if (moveCnt == 0f)
        {
            savePos = transform.position;
        }

        position = transform.position;
        position.x = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
        transform.position = position;
        position = transform.position;
        position.z = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
        transform.position = position;
        moveCnt += Time.deltaTime;
        if (!(transform.position.y > target_waypointPosition.y))
        {
            moveCnt = 0f;
            transform.position = target_waypointPosition;
            return true;
        }

        return false;
    }

    public override bool Stop()
    {
        // Only waiting or attacking can be interrupted; the mole returns to waiting with its timer
        // restarted, and the return value says whether this happened.
        if (ai_status == STATUS_WAIT_ATTACK || ai_status == STATUS_ATTACK)
        {
            ai_status = STATUS_WAIT_ATTACK;
            action_totaltime = 0;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Setting attackCount to the limit makes the next do_ATTACK call goNext.
    /// </summary>
    public override void skipOneAttack() => attackCount = (int)temp_data[ITEM_ID_ATTACK_COUNT];

    public override void OnDestroy()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log(name + "->死亡, 釋放目前標記=" + curWayPoint.pointID + ",0");
        }

        // Frees step 0 of the current pointID so another mole can spawn there.
        var enemyWayPoint = EnemyWayPoint.Find(curWayPoint.pointID, 0);
        enemyWayPoint.hasUsed = false;
    }

    /// <summary>
    /// Indices into temp_data for this enemy's tuning values.
    /// </summary>
    [NonSerialized] public static int ITEM_ID_FORWARD_SPEED = 0;

    [NonSerialized] public static int ITEM_ID_WITHDRAW_SPEED = 1;

    [NonSerialized] public static int ITEM_ID_ATTACK_WAIT_TIME = 2;

    [NonSerialized] public static int ITEM_ID_ATTACK_PERIOD = 3;

    [NonSerialized] public static int ITEM_ID_ATTACK_COUNT = 4;

    [NonSerialized] public static int ITEM_ID_ATTACK_LOOP_COUNT = 5;

    [NonSerialized] public static int ITEM_ID_RELOAD_TIME = 6;

    [NonSerialized] public static int ITEM_ID_MOLE_COUNT = 7;

    /// <summary>
    /// Seconds since the current rise or sink began; used as the lerp factor for x and z.
    /// </summary>
    private float moveCnt;

    /// <summary>
    /// Position at the start of the current rise or sink.
    /// </summary>
    private Vector3 savePos;

    private bool isDodge;

    private bool isKneel;

    /// <summary>
    /// Number of reload cycles completed; compared with MOLE_COUNT to decide between resurfacing
    /// and running away.
    /// </summary>
    private int mole_count;

    private bool init;
}
