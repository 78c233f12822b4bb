/*
 * Drives a three-stage boss enemy that moves along enemy way points, waits, fires timed attack
 * sequences, and changes weapon stage as its HP falls. The stages follow the order M134, then
 * M202A1_1, then M202A1_2. The health script calls back into getHitEvent and getInterruptEvent,
 * and the per-status do_ methods carry out the resulting moves. A stage change runs from the hit
 * callback or the end of an attack sequence, through do_SwitchAIMode and do_WITHDRAW, to
 * resetAIMode, which places the boss and sets status back to STATUS_INIT. All of these methods
 * share temp_data, which is reloaded for each stage, along with currentAIMode and the action
 * timers.
 */
using UnityEngine;
using Paladin.Util;

[System.Serializable]
public class AI_BOSS_TERMINATOR : AI_ENEMY_BASE
{
    /// <summary>
    /// The ITEM_ID constants are column indices into temp_data, the float row loaded for the
    /// current stage by setAIData and ArrayConvertToFloat.
    /// </summary>
    [System.NonSerialized]
    public static int ITEM_ID_FORWARD_SPEED = 0;
    [System.NonSerialized]
    public static int ITEM_ID_WITHDRAW_SPEED = 1;
    [System.NonSerialized]
    public static int ITEM_ID_ATTACK_WAIT_TIME = 2;
    [System.NonSerialized]
    public static int ITEM_ID_ATTACK_PERIOD = 3;
    [System.NonSerialized]
    public static int ITEM_ID_ATTACK_COUNT = 4;
    [System.NonSerialized]
    public static int ITEM_ID_STEP_HP = 5;
    [System.NonSerialized]
    public static int ITEM_ID_INTERRUPT_DAMAGE = 6;
    [System.NonSerialized]
    public static int ITEM_ID_ROCKET_DAMAGE_PLAYER = 6;
    [System.NonSerialized]
    public static int ITEM_ID_ROCKET_DAMAGE_NPC = 7;
    [System.Serializable]
    public enum Boss_Terminator_Mode { M134, M202A1_1, M202A1_2}
    /// <summary>
    /// Holds the flag_Dodge_Setting of the last way point reached, which goNext passes to FindNext
    /// to choose the following point.
    /// </summary>
    private int movingStauts;
    /// <summary>
    /// Holds the step ID of the most recent turn point, written in do_INIT and do_FORWARD.
    /// </summary>
    private int returnPoint;
    /// <summary>
    /// Stored as an int so it can be incremented and passed to setAIData and setBossStepEquip, and
    /// its value follows the enum order.
    /// </summary>
    private int currentAIMode = (int)Boss_Terminator_Mode.M134;

    public override void Start()
    {
        base.Start();
        // Routes the health script's hit and interrupt callbacks to this class, so stage changes
        // and interrupts react to damage as it lands.
        hpScript.getHitEvent = getHitEvent;
        hpScript.getInterruptEvent = getInterruptEvent;
        // Places the boss on a spawn point for the starting stage and puts it in STATUS_INIT.
        resetAIMode();
    }

    public override bool canChangeAIMode()
    {
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + " getHitEvent() HP%=" + hpScript.getHP() * 100 / hpScript.getOriginalHP() + ",ITEM_ID_STEP_HP%=" + temp_data[ITEM_ID_STEP_HP]);
        // HP is compared as a percent of original HP against the stage threshold. For example, 300
        // of 1000 HP gives 30, so a threshold of 30 returns true.
        if (hpScript.getHP() * 100 / hpScript.getOriginalHP() <= temp_data[ITEM_ID_STEP_HP])
            return true;

        return false;
    }

    public override void getHitEvent()
    {
        // Hits only count toward a stage change while the boss is waiting to attack or attacking,
        // and are ignored while it is moving or withdrawing.
        if (ai_status != STATUS_WAIT_ATTACK && ai_status != STATUS_ATTACK)
            return;

        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + " getHitEvent() HP%=" + hpScript.getHP() * 100 / hpScript.getOriginalHP() + ",ITEM_ID_STEP_HP%=" + temp_data[ITEM_ID_STEP_HP]);
        switch (currentAIMode)
        {
            case (int)Boss_Terminator_Mode.M134:
            // The last stage is not listed, so hits in M202A1_2 never trigger a fight-off.
            case (int)Boss_Terminator_Mode.M202A1_1:
                if (hpScript.getHP() * 100 / hpScript.getOriginalHP() <= temp_data[ITEM_ID_STEP_HP])
                {
                    if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(name + "getHitEvent() 模式改變:" + (currentAIMode + 1));
                    // Cuts the running attack short before the boss leaves its attack status, so
                    // no shot from the old sequence fires after the switch.
                    aiAnimation.breakAttack();
                    if (currentAIMode == (int)Boss_Terminator_Mode.M134)
                    {
                        aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_Terminator.ANIMATION_FIGHTOFF));
                        aiAnimation.BestPlay(aiAnimation.getState(AIAnimation_Boss_Terminator.ANIMATION_FIGHTOFF));
                    }

                    // do_FIGHTOFF then waits for the animation to stop and calls do_SwitchAIMode.
                    // In M202A1_1 no fight-off clip is started first.
                    ai_status = STATUS_FIGHTOFF;
                }
                break;
        }    
    }

    public override void getInterruptEvent()
    {
        switch (currentAIMode)
        {
            case (int)Boss_Terminator_Mode.M134:
                // Only the M134 stage can be interrupted, and only during its wait or attack
                // phases. do_INTERRUPT moves on with goNext once the clip ends.
                if (ai_status != STATUS_WAIT_ATTACK && ai_status != STATUS_ATTACK)
                    return;

                if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(name + "->getInterruptEvent()");
                aiAnimation.breakAttack();
                aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_Terminator.ANIMATION_INTERRUPT));
                ai_status = STATUS_INTERRUPT;
                break;
        }

    }

    public override void resetAIMode()
    {
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("resetAIMode() currentAIMode = " + currentAIMode);
        // Looks up the list of way point IDs registered for this NpcID, which the first and last
        // stages search for a spawn point.
        UnityScript.Lang.Array npcArray = (UnityScript.Lang.Array)EnemyWayPoint.NpcIDHashtable[NpcID];
        EnemyWayPoint tempWayPoint;
        int[] wayPointIDs;
        switch (currentAIMode)
        {
            case (int)Boss_Terminator_Mode.M134:
                wayPointIDs = AI_Base.ArrayConvertToInt(npcArray);
                // Shuffling makes the loop below pick a random qualifying point instead of always
                // the first one listed.
                wayPointIDs = Utility.Shuffle(wayPointIDs);
                if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "resetAIMode() 檢查 M134 可用出兵點");
                for (int i = 0; i < wayPointIDs.Length; ++i) 
                {
                    if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("--> " + wayPointIDs[i]);
                    tempWayPoint = EnemyWayPoint.Find(wayPointIDs[i]);
                    // Takes the first shuffled point whose AI flags include MOVING. If none match,
                    // the boss keeps its current position.
                    if ((tempWayPoint.flags_AI_Type & EnemyWayPoint.ParseEnumNames(EnemyWayPoint.FLAGS_FIELD_AI, "MOVING")) == EnemyWayPoint.MOVING)
                    {
                        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "resetAIMode() 這是MOVING出兵點");
                        setWayPoint(wayPointIDs[i]);

                        curWayPoint = tempWayPoint;
                        Vector3 tempV3 = transform.position;
                        tempV3.x = curWayPoint.transform.position.x;
                        transform.position = tempV3;

                        tempV3 = transform.position;
                        tempV3.z = curWayPoint.transform.position.z;
                        transform.position = tempV3;

                        // Debug
                        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("resetAIMode() currentAIMode = " + currentAIMode);
                        tempV3 = transform.position;

                        tempV3.y = curWayPoint.transform.position.y;
                        transform.position = tempV3;

                        if (!curWayPoint.dontCheckHeight)
                        {
                            // A way point below ground is lifted to y = 1 unless the point opts
                            // out through dontCheckHeight.
                            if (transform.position.y < 0)
                            {
                                tempV3 = transform.position;
                                tempV3.y = 1;
                                transform.position = tempV3;
                            }
                        }
                        break;
                    }
                }
                break;
            case (int)Boss_Terminator_Mode.M202A1_1:
                if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "resetAIMode() 換成 M202A1 反向走入");

                // Flips the walking direction so the second stage walks the route the other way.
                // It keeps its current position and way point.
                isReverse = !isReverse;

                aiAnimation.setMoveAction(AIAnimation_Boss_Terminator.ANIMATION_MOVE);
                // The rocket stages swap in their own damage values for hits on the player and on
                // NPCs.
                hpScript.setWeaponDamage(temp_data[ITEM_ID_ROCKET_DAMAGE_PLAYER]);
                hpScript.setEnemyDamage(temp_data[ITEM_ID_ROCKET_DAMAGE_NPC]);
                break;
            case (int)Boss_Terminator_Mode.M202A1_2:
                wayPointIDs = AI_Base.ArrayConvertToInt(npcArray);

                wayPointIDs = Utility.Shuffle(wayPointIDs);
                if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "resetAIMode() 檢查 M202A1_2 可用出兵點");
                for (int i = 0; i < wayPointIDs.Length; ++i)
                {
                    if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("--> " + wayPointIDs[i]);
                    tempWayPoint = EnemyWayPoint.Find(wayPointIDs[i]);
                    if ((tempWayPoint.flags_AI_Type & EnemyWayPoint.ParseEnumNames(EnemyWayPoint.FLAGS_FIELD_AI, "RUNNING_ATTACK")) == EnemyWayPoint.RUNNING_ATTACK)
                    {
                        // A positive product of x coordinates means the point is on the same side
                        // of x = 0 as the boss. For example, 4 × 3 > 0 matches and −4 × 3 does
                        // not, and a point or boss at exactly x = 0 never matches.
                        if ((tempWayPoint.transform.position.x * transform.position.x) > 0)
                        {
                            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("--> 跟目前Boss同一側的RUNNING_ATTACK");
                            setWayPoint(wayPointIDs[i]);

                            curWayPoint = tempWayPoint;
                            Vector3 tempV3 = transform.position;
                            tempV3.x = curWayPoint.transform.position.x;
                            transform.position = tempV3;

                            tempV3 = transform.position;
                            tempV3.z = curWayPoint.transform.position.z;
                            transform.position = tempV3;

                            tempV3 = transform.position;
                            tempV3.y = curWayPoint.transform.position.y;
                            transform.position = tempV3;

                            if (!curWayPoint.dontCheckHeight)
                            {
                                if (transform.position.y < 0)
                                {
                                    tempV3 = transform.position;
                                    tempV3.y = 1;
                                    transform.position = tempV3;
                                }
                            }
                            break;
                        }
                    }
                }
                aiAnimation.setMoveAction(AIAnimation_Boss_Terminator.ANIMATION_SIDE_MOVE);
                hpScript.setWeaponDamage(temp_data[ITEM_ID_ROCKET_DAMAGE_PLAYER]);
                // The final stage aims at its target while strafing, so look-at is switched on
                // here, and start_Attack and stop_Attack handle its attack state.
                checkTarget();
                aiAnimation.SetLookAtTarget(true);
                resetAttackStatus();
                break;
        }
        // Clears shared counters for the new placement, and the INIT status makes do_INIT choose
        // the first way point to walk to.
        resetALL();
        attack_loop_count = 0;      // find new way point, reset loop count
        ai_status = STATUS_INIT;
    }

    public override void start_Attack()
    {
        switch (currentAIMode)
        {
            case (int)Boss_Terminator_Mode.M134:
                break;
            case (int)Boss_Terminator_Mode.M202A1_1:
                break;
            case (int)Boss_Terminator_Mode.M202A1_2:
                // The comparison relies on the status constants being ordered, so any status from
                // STATUS_FORWARD onward counts as already moving. In that case the boss switches
                // straight to waiting to attack.
                if (ai_status >= STATUS_FORWARD)
                {
                    resetActionData();
                    ai_status = STATUS_WAIT_ATTACK;
                }
                else
                {
                    // Before the boss has reached moving status, only the attack state is reset,
                    // and the status is left alone.
                    resetAttackStatus();
                }
                break;
        }

    }

    public override void stop_Attack()
    {
        // Has no effect while the boss is still initialising, so a stop request can't override the
        // placement done by resetAIMode.
        if (ai_status == STATUS_INIT)
            return;

        switch (currentAIMode)
        {
            case (int)Boss_Terminator_Mode.M134:
                break;
            case (int)Boss_Terminator_Mode.M202A1_1:
                break;
            case (int)Boss_Terminator_Mode.M202A1_2:
                resetActionData();
                ai_status = STATUS_IDLE;
                break;
        }

    }


    // running ai, called every frame
    public override void Update()
    {
        // In the final stage, movement runs here every frame alongside attacking, because
        // do_FORWARD returns at once in that mode. Reaching the side point calls resetAIMode,
        // which picks another same-side RUNNING_ATTACK point.
        if (currentAIMode == (int)Boss_Terminator_Mode.M202A1_2)
        {
            if (ai_status >= STATUS_FORWARD)
            {
                if (doMove(temp_data[ITEM_ID_FORWARD_SPEED], false))
                    resetAIMode();
            }
        }

        // The base update runs after the strafe step and presumably dispatches to the do_ handler
        // for ai_status.
        base.Update();
    }

    // AI status --> init
    public override void do_INIT()
    {
        // Picks the next way point in the current direction, which resetAIMode may have flipped.
        curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
        // Passes false for turn points and true otherwise, and turn points also record the step
        // the boss must return through.
        setWaypoint(!(curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT));
        if (curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT)
            returnPoint = enemyWayPointStepID;
        ai_status = STATUS_FORWARD;
    }

    // AI status --> enter
    public override void do_ENTER()
    {

    }

    // AI status --> forward
    public override void do_FORWARD()
    {
        if (currentAIMode == (int)Boss_Terminator_Mode.M202A1_2)
            return;

        if (isInitDirection == false)
            isInitDirection = true;

        // Turn points are passed through with doTurnMove and other points approached with doMove,
        // both at the forward speed. The branch runs only on the frame the move reports arrival.
        if (curWayPoint.flag_Dodge_Setting != EnemyWayPoint.DODGE_SETTING_TURN_POINT ? doMove(temp_data[ITEM_ID_FORWARD_SPEED]) : doTurnMove(temp_data[ITEM_ID_FORWARD_SPEED]))
        {
            if (curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT)
            {
                returnPoint = enemyWayPointStepID;
                // A turn point is only a pass-through, so the boss moves straight on to the next
                // way point and stays in FORWARD.
                PickNextWaypoint(false);
            }
            else
            {
                // At a normal point the boss locks its facing, clears timers and arms the
                // interrupt threshold before it starts waiting to attack.
                aiAnimation.fixDirection(true);
                resetActionData();
                ai_status = STATUS_WAIT_ATTACK;
                resetInterruptDamage();
            }

            // Records the setting of the point just reached, which goNext uses as its search
            // filter.
            movingStauts = curWayPoint.flag_Dodge_Setting;
        }

    }

    // AI status --> wait attack
    public override void do_WAIT_ATTACK()
    {
        if (currentAIMode == (int)Boss_Terminator_Mode.M202A1_2)
        {
            // The final stage only counts the wait time. It does not turn toward the target or
            // play wait actions.
            if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME])
            {
                resetActionData();
                ai_status = STATUS_ATTACK;
            }
            else
            {
                action_totaltime += Time.deltaTime;
            }

        }
        else
        {
            checkTarget();
            RotateTowards(target.position);

            if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME])
            {
                resetActionData();
                ai_status = STATUS_ATTACK;
            }
            else
            {
                action_time += Time.deltaTime;
                action_totaltime += Time.deltaTime;

                // Each row of AI_Attack_Wait_Action is a wait step. Column 0 is an animation
                // state, or −1 to skip the row. action_status 0 starts the clip and 1 waits for it
                // to end.
                if (action_index < AI_Attack_Wait_Action.length)
                {
                    switch (action_status)
                    {
                        case 0:
                            tempArray = (UnityScript.Lang.Array)AI_Attack_Wait_Action[action_index];
                            temp_wait_action = AI_Base.ArrayConvertToFloat(tempArray);

                            // wait action ?
                            if (temp_wait_action[0] != -1)
                            {
                                aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
                                action_status++;
                            }
                            else
                            {
                                action_index++;
                                action_status = 0;
                                action_time = 0;
                            }
                            break;
                        case 1:
                            if (!aiAnimation.isPlaying())
                            {
                                action_index++;
                                action_status = 0;
                                action_time = 0;
                            }
                            break;
                    }
                }
            }
        }
    }
    
    // AI status --> attack
    public override void do_ATTACK()
    {
        if (currentAIMode != (int)Boss_Terminator_Mode.M202A1_2)
        {
            checkTarget();
            RotateTowards(target.position);
        }

        // A sequence repeats ATTACK_COUNT times. Each time action_totaltime reaches ATTACK_PERIOD
        // the timers reset and attackCount goes up. For example, a count of 3 and a period of 4
        // gives three rounds of about 4 seconds each.
        if (attackCount < temp_data[ITEM_ID_ATTACK_COUNT])
        {
            if (action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD])
            {
                attackHandler = false;
                resetActionData();
                attackCount++;
            }
            else
            {
                action_time += Time.deltaTime;
                action_totaltime += Time.deltaTime;

                // Each AI_Attack_Action row uses column 0 as the animation, 1 as the fire delay, 2
                // as the break-attack mode and 4 as the step length. A length of zero or less
                // means the step lasts until the clip ends.
                if (action_index < AI_Attack_Action.length)
                {
                    switch (action_status)
                    {
                        case 0:
                            tempArray = (UnityScript.Lang.Array)AI_Attack_Action[action_index];
                            temp_attack_action = AI_Base.ArrayConvertToFloat(tempArray);

                            // Case 0 runs once per step. It starts the clip, loads the bullets and
                            // aims at the current target before any shot is fired.
                            aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
                            last_action = (int)temp_attack_action[0];
                            action_status++;

                            checkTarget();
                            aiAnimation.setTarget(target);
                            aiAnimation.addBullet();
                            aiAnimation.readyFire();
                            break;
                        case 1:
                            if (temp_attack_action[0] == AIAnimation_Boss_Terminator.ANIMATION_ATTACK ||
                                temp_attack_action[0] == AIAnimation_Boss_Terminator.ANIMATION_LWEAPON_ATTACK ||
                                temp_attack_action[0] == AIAnimation_Boss_Terminator.ANIMATION_RWEAPON_ATTACK)
                            {
                                if (!attackHandler)
                                {
                                    // attackHandler makes the shot fire once per step when
                                    // action_time first passes the delay in column 1. For example,
                                    // a delay of 0.5 fires on the first frame at or past 0.5
                                    // seconds.
                                    if (action_time >= temp_attack_action[1])
                                    {
                                        // A way point may name an object that is destroyed the
                                        // moment the boss opens fire from it.
                                        if (curWayPoint.destroyObject != null)
                                        {
                                            DestroyScript destroyScript = (DestroyScript)curWayPoint.destroyObject.GetComponent(typeof(DestroyScript));
                                            destroyScript.destroy(0);
                                        }

                                        attackHandler = true;

                                        // Column 2 values 2 and 3 arm the break-attack on side
                                        // index 0 or 1 with the stage's interrupt damage, and
                                        // other values leave it unarmed.
                                        if (temp_attack_action[2] == 2 || temp_attack_action[2] == 3)
                                            aiAnimation.setBreakAttack((int)temp_data[ITEM_ID_INTERRUPT_DAMAGE], (int)(temp_attack_action[2] - 2));

                                        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "-> 開始攻擊 " + aiAnimation.getState((int)temp_attack_action[0]));
                                        if (temp_attack_action[0] == AIAnimation_Boss_Terminator.ANIMATION_ATTACK)              //  all weapon
                                            aiAnimation.fireLight();
                                        else if (temp_attack_action[0] == AIAnimation_Boss_Terminator.ANIMATION_LWEAPON_ATTACK) // l weapon
                                            aiAnimation.fireLightL();
                                        else if (temp_attack_action[0] == AIAnimation_Boss_Terminator.ANIMATION_RWEAPON_ATTACK) // r weapon
                                            aiAnimation.fireLightR();
                                        // Leaves the switch on the firing frame, so the step-end
                                        // check below waits at least until the next frame.
                                        break;
                                    }
                                }
                            }

                            // For example, with column 4 at 1.2 the next row starts at 1.2
                            // seconds, and with 0 it starts when the clip stops.
                            if ((temp_attack_action[4] <= 0 && !aiAnimation.isPlaying()) || (temp_attack_action[4] > 0 && action_time >= temp_attack_action[4]))
                            {
                                action_index++;
                                action_status = 0;
                                action_time = 0;
                                attackHandler = false;
                            }
                            break;
                    }
                }
            }
        }
        else
        {
            // The final stage does nothing once its count is used up. The other stages either
            // start a stage change if HP is at or below the threshold, or move to a new way point
            // with goNext.
            if (currentAIMode != (int)Boss_Terminator_Mode.M202A1_2)
            {
                if (canChangeAIMode())
                    do_SwitchAIMode();
                else
                {
                    goNext();
                }
            }
        }
    }

    // AI status --> shift defence
    public override void do_SHIFT_DEFENCE()
    {
        // Moves to the new defence point chosen by goNext and resumes waiting there with reloaded
        // bullets and a re-armed interrupt threshold.
        if (doMove(temp_data[ITEM_ID_FORWARD_SPEED]))
        {
            ai_status = STATUS_WAIT_ATTACK;
            resetInterruptDamage();
            aiAnimation.addBullet();
        }
    }

    // AI status --> withdraw
    public override void do_WITHDRAW()
    {
        // Withdrawing follows the same turn-point logic as moving forward, but at the withdraw
        // speed.
        if (curWayPoint.flag_Dodge_Setting != EnemyWayPoint.DODGE_SETTING_TURN_POINT ? doMove(temp_data[ITEM_ID_WITHDRAW_SPEED]) : doTurnMove(temp_data[ITEM_ID_WITHDRAW_SPEED]))
        {
            // The boss keeps passing back through turn points until it reaches an exit point, step
            // 0 or a point that is not a turn point. Only then does the stage actually advance.
            if (curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT && !curWayPoint.Exit_Point && curWayPoint.stepID != 0)
            {
                PickNextWaypoint(false);
            }
            else
            {
                // Advances the stage and reloads temp_data, so the new threshold and speeds apply
                // from here on.
                currentAIMode++;
                setAIData(currentAIMode);
                temp_data = ArrayConvertToFloat(AI_Data);

                // for 激怒跳階
                if (canChangeAIMode())
                {
                    if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(name + "do_WITHDRAW() 跳階, 模式改變:" + (currentAIMode + 1));

                    currentAIMode++;
                    setAIData(currentAIMode);
                    temp_data = ArrayConvertToFloat(AI_Data);
                }
                // Equipment and placement follow the final stage number, after any skip.
                aiAnimation.setBossStepEquip(currentAIMode);
                resetAIMode();
            }
        }
    }

    public override void setWITHDRAW()
    {
        // Left empty on purpose, so calls through setWITHDRAW never start a withdrawal. Within
        // this class, withdrawal begins only in do_SwitchAIMode.
        return;
    }

    // AI status ==> Interrupt, skip current stage, change status to idle for weapon To idle
    public override void do_INTERRUPT()
    {
        if (!aiAnimation.isPlaying())
        {
            goNext();
        }
    }

    // AI status --> fight off
    public override void do_FIGHTOFF()
    {
        if (!aiAnimation.isPlaying())
        {
            // Starts the withdrawal only after the fight-off animation has finished.
            do_SwitchAIMode();
        }
    }

    public override void do_SwitchAIMode()
    {
        switch (currentAIMode)
        {
            case (int)Boss_Terminator_Mode.M134:
                if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "do_SwitchAIMode() outWeapon");
                // Only the M134 stage puts its weapon away and walks backwards.
                aiAnimation.outWeapon();
                aiAnimation.setMoveAction(AIAnimation_Boss_Terminator.ANIMATION_BACK_MOVE);
                break;
        }

        ai_status = STATUS_WITHDRAW;
        aiAnimation.fixDirection(false);                // back forward

        // Withdrawal starts at the nearest return point on the current route, and do_WITHDRAW then
        // follows turn points from there.
        enemyWayPointStepID = FindNearestReturnPointID();
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "do_SwitchAIMode() FindReturnPointID stepID=" + enemyWayPointStepID);
        curWayPoint = Find(enemyWayPointID, enemyWayPointStepID);

        // false is the same argument do_INIT uses for turn points.
        setWaypoint(false);
    }

    public override void goNext()
    {
        EnemyWayPoint nextWayPoint = null;
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "goNext() movingStauts=" + movingStauts);

        // This flips the direction with 50% odds, and the search below goes the way stored.
        isReverse = UnityEngine.Random.Range(0, 2) != 1 ? !isReverse:isReverse;
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "goNext() current stepID=" + enemyWayPointStepID + ",isReverse=" + isReverse);
        // The last flag passes the dodge setting of the current point, so the search uses the kind
        // of point the boss just left.
        nextWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse, true, movingStauts);

        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "goNext() wayPoint.flag_Dodge_Setting=" + nextWayPoint.flag_Dodge_Setting);
        int dodgeSetting = nextWayPoint.flag_Dodge_Setting;
        // Only a SHIFT_DEFENCE point moves the boss. The other settings only log in debug builds
        // and leave ai_status unchanged.
        if (dodgeSetting == EnemyWayPoint.DODGE_SETTING_TURN_POINT)
        {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError(name + "goNext() Error Status");
        }
        else if (dodgeSetting == EnemyWayPoint.DODGE_SETTING_NONE)
        {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError(name + "goNext() Error Status: Boss can not set 'None' ");
        }
        else if (dodgeSetting == EnemyWayPoint.DODGE_SETTING_DODGE)
        {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError(name + "goNext() Error Status: Boss can not set 'Dodge' ");
        }
        else if (dodgeSetting == EnemyWayPoint.DODGE_SETTING_SHIFT_DEFENCE)
        {
            ai_status = STATUS_SHIFT_DEFENCE;
            aiAnimation.fixDirection(false);
            curWayPoint = nextWayPoint;
            setWaypoint(true);
        }
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(name + "goNext() next StepID=" + enemyWayPointStepID);

        movingStauts = nextWayPoint.flag_Dodge_Setting;
        // resetALL runs whichever branch was taken above.
        resetALL();
    }

    public override void do_DEAD()
    {
        // Removes only this AI component, and the game object and its other components stay.
        Destroy(this);
    }

    public override void skipOneAttack()
    {
        // Sets the count to its limit, so the next do_ATTACK takes the end-of-sequence branch
        // without firing again.
        attackCount = (int)temp_data[ITEM_ID_ATTACK_COUNT];
    }

    public override void resetInterruptDamage()
    {
        switch (currentAIMode)
        {
            case (int)Boss_Terminator_Mode.M134:
                // In M134 both the animation break threshold and the health script's interrupt
                // counter are set to the stage's interrupt damage. The counter is then reset
                // through resetInterruptCount.
                aiAnimation.setBreakAttack((int)temp_data[ITEM_ID_INTERRUPT_DAMAGE], 0);
                hpScript.interruptCount = (int)temp_data[ITEM_ID_INTERRUPT_DAMAGE];
                hpScript.resetInterruptCount();
                break;
            default:
                // The other stages cannot be interrupted, which matches getInterruptEvent, so the
                // counter is zeroed.
                hpScript.interruptCount = 0;
                break;
        }
    }
}
