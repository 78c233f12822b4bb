/*
 * Drives a civilian NPC through a per-frame state machine: Update dispatches on ai_status to a do_
 * handler, and the handlers move it from INIT through FORWARD, ACTION and WITHDRAW to RUNAWAY. The
 * base class reacts to being flashed by forcing a withdrawal and removes the NPC on RUNAWAY, while
 * the moving subclass supplies the walk and attack handlers. Tuning values come from AI_Data,
 * converted once in Start into the temp_data floats that the ITEM_ID constants index. Attack steps
 * come from AI_Attack_Action, each entry read as a float array holding an animation state and a
 * trigger time.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AI_CIVILIAN_BASE : AI_Base
{
    [NonSerialized]
    protected static int STATUS_INIT;

    [NonSerialized]
    protected static int STATUS_FORWARD = 1;

    [NonSerialized]
    protected static int STATUS_ACTION = 2;

    [NonSerialized]
    protected static int STATUS_WITHDRAW = 3;

    [NonSerialized]
    protected static int STATUS_RUNAWAY = 4;

    protected int ai_status;

    protected int action_index;

    protected int action_status;

    protected float action_time;

    protected float action_totaltime;

    protected int attack_loop_count;

    protected int attackCount;

    protected bool attackHandler;

    protected float attackTime;

    public bool testFlashOn;

    public AI_CIVILIAN_BASE()
    {
        // STATUS_INIT has no initializer and is 0, so the first Update runs do_INIT.
        this.ai_status = AI_CIVILIAN_BASE.STATUS_INIT;
        this.attackTime = 0.5f;
    }

    public override void Start()
    {
        base.Start();
        if (this.AI_Data != null)
            this.temp_data = AI_Base.ArrayConvertToFloat(this.AI_Data);
        // curWayPoint must already be assigned before Start, since the NPC is snapped to it here.
        this.transform.position = this.curWayPoint.transform.position;
    }

    public override void Update()
    {
        base.Update();
        // The flash check runs before the dispatch, so a switch to WITHDRAW is handled in the same
        // frame.
        if (this.isFlashed)
            this.updateFlashStatus();
        // One-shot switch: it only raises isFlashed and clears itself, so the flash reaction
        // happens on the next Update.
        if (this.testFlashOn)
        {
            this.setFlashTime(0f);
            this.testFlashOn = false;
        }
        if (this.ai_status == AI_CIVILIAN_BASE.STATUS_INIT)
            this.do_INIT();
        else if (this.ai_status == AI_CIVILIAN_BASE.STATUS_FORWARD)
            this.do_FORWARD();
        else if (this.ai_status == AI_CIVILIAN_BASE.STATUS_ACTION)
            this.do_ACTION();
        else if (this.ai_status == AI_CIVILIAN_BASE.STATUS_WITHDRAW)
            this.do_WITHDRAW();
        else if (this.ai_status == AI_CIVILIAN_BASE.STATUS_RUNAWAY)
            this.do_RUNAWAY();
    }

    public override void do_INIT()
    {
    }

    public override void do_FORWARD()
    {
    }

    public override void do_ACTION()
    {
    }

    public override void do_WITHDRAW()
    {
    }

    public override void do_RUNAWAY()
    {
        // Unregisters from gameControl first, then destroys any corpse object and finally the NPC
        // itself.
        AI_Base.gameControl.eraseNpc(this.gameObject);
        if (this.hpScript.deadObject)
            UnityEngine.Object.Destroy(this.hpScript.deadObject);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public override void do_FLASH()
    {
    }

    public override void setFlashTime(float time)
    {
        // The time argument is ignored; the flash only sets the flag consumed by the next
        // updateFlashStatus.
        this.isFlashed = true;
    }

    public override void updateFlashStatus()
    {
        this.isFlashed = false;
        // Only the first flash picks a new waypoint; further flashes while withdrawing just replay
        // the flashed animation.
        if (this.ai_status != AI_CIVILIAN_BASE.STATUS_WITHDRAW)
        {
            this.ai_status = AI_CIVILIAN_BASE.STATUS_WITHDRAW;
            this.curWayPoint = this.FindNext(this.enemyWayPointID, this.enemyWayPointStepID, this.isReverse);
            this.setWaypoint(false);
        }
        this.aiAnimation.Play(this.aiAnimation.getState(this.aiAnimation.getFlashedAction()), 1f, false);
    }

    public override void do_DEAD()
    {
        // The civilian kill is counted before the base death handling runs.
        AI_Base.gameControl.updateCivilianKill();
        base.do_DEAD();
    }
}

[Serializable]
public class AI_CIVILIAN_MOVING : AI_CIVILIAN_BASE
{
    [NonSerialized]
    public static int ITEM_ID_FORWARD_SPEED_LEFT;

    [NonSerialized]
    public static int ITEM_ID_FORWARD_SPEED_RIGHT = 1;

    [NonSerialized]
    public static int ITEM_ID_FORWARD_SPEED = 2;

    [NonSerialized]
    public static int ITEM_ID_ATTACK_COUNT = 3;

    public AI_CIVILIAN_MOVING()
    {
    }

    public override void Start()
    {
        base.Start();
        // Runs after base.Start has snapped to the waypoint, lifting a below-ground position to y
        // = 1 unless the waypoint opts out of the height check.
        if (!this.curWayPoint.dontCheckHeight)
        {
            if (this.transform.position.y < 0)
            {
                Vector3 position = this.transform.position;
                position.y = 1;
                this.transform.position = position;
            }
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void do_INIT()
    {
        this.aiAnimation.setMoveAction(AIAnimation_Civilian.ANIMATION_MOVE);
        this.curWayPoint = this.FindNext(this.enemyWayPointID, this.enemyWayPointStepID, this.isReverse);
        this.setWaypoint(true);
        this.ai_status = AI_CIVILIAN_BASE.STATUS_FORWARD;
    }

    public override void do_FORWARD()
    {
        // A static NPC reads speed slot 2; a dynamic one reads slot 0 plus the animation
        // direction, so a direction of 1 selects slot 1, ITEM_ID_FORWARD_SPEED_RIGHT.
        this.currentSpeedIdx = !this.isDynamic ? AI_CIVILIAN_MOVING.ITEM_ID_FORWARD_SPEED : AI_CIVILIAN_MOVING.ITEM_ID_FORWARD_SPEED_LEFT + this.aiAnimation.getDirection();
        // When doMove returns true, the action animation starts here, which is why do_ACTION does
        // not replay the first step.
        if (this.doMove(this.temp_data[this.currentSpeedIdx]))
        {
            this.aiAnimation.Play(this.aiAnimation.getState(AIAnimation_Civilian.ANIMATION_ACTION));
            this.ai_status = AI_CIVILIAN_BASE.STATUS_ACTION;
        }
    }

    public override void do_ACTION()
    {
        // attackCount is compared with the float limit in temp_data[3]; once it is reached, the
        // NPC waits for the current animation to end before heading for the next waypoint.
        if (this.attackCount >= this.temp_data[AI_CIVILIAN_MOVING.ITEM_ID_ATTACK_COUNT])
        {
            if (!this.aiAnimation.isPlaying())
            {
                this.curWayPoint = this.FindNext(this.enemyWayPointID, this.enemyWayPointStepID, this.isReverse);
                this.setWaypoint(false);
                this.ai_status = AI_CIVILIAN_BASE.STATUS_WITHDRAW;
            }
        }
        else
        {
            this.action_time += UnityEngine.Time.deltaTime;
            this.action_totaltime += UnityEngine.Time.deltaTime;
            if (this.action_index >= AI_Attack_Action.length)
            {
                this.attackCount++;
                return;
            }
            // Phase 0 loads the current step, coercing the entry into an Array if needed, and
            // plays its animation for every step after the first.
            if (this.action_status == 0)
            {
                object action = AI_Attack_Action[this.action_index];
                if (!(action is UnityScript.Lang.Array))
                    action = Boo.Lang.Runtime.RuntimeServices.Coerce(action, typeof(UnityScript.Lang.Array));
                this.tempArray = (UnityScript.Lang.Array)action;
                this.temp_attack_action = AI_Base.ArrayConvertToFloat(this.tempArray);
                if (this.action_index != 0)
                    this.aiAnimation.Play(this.aiAnimation.getState((int)this.temp_attack_action[0]));
                this.last_action = (int)this.temp_attack_action[0];
                this.action_status++;
            }
            else if (this.action_status == 1)
                if (!this.attackHandler && !(this.action_time < this.temp_attack_action[1]))
                {
                    this.attackHandler = true;
                    this.aiAnimation.fireLight();
                }
                else if (!this.aiAnimation.isPlaying())
                {
                    // action_time restarts for each step, while action_totaltime keeps
                    // accumulating across steps.
                    this.action_index++;
                    this.action_status = 0;
                    this.action_time = 0f;
                    this.attackHandler = false;
                }
        }
    }

    public override void do_WITHDRAW()
    {
        // Uses the same speed-slot choice as do_FORWARD; on arrival RUNAWAY is set, and the next
        // Update destroys the NPC.
        this.currentSpeedIdx = !this.isDynamic ? AI_CIVILIAN_MOVING.ITEM_ID_FORWARD_SPEED : AI_CIVILIAN_MOVING.ITEM_ID_FORWARD_SPEED_LEFT + this.aiAnimation.getDirection();
        if (this.doMove(this.temp_data[this.currentSpeedIdx]))
            this.ai_status = AI_CIVILIAN_BASE.STATUS_RUNAWAY;
    }
}
