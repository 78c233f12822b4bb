/*
 * Trigger handler that tells an NPC's or hostage's AI when it enters or leaves this collider,
 * passing which side the collider is on; the AI component is looked up on the touching collider's
 * parent object.
 */
using UnityEngine;

[System.Serializable]
public class AttackColliderDetect : MonoBehaviour {
    
    public bool isLeft;
    
    public AttackColliderDetect(){
    }
    
    public virtual  void checkAttackStatus( Collider other , bool Enter  ){
        AI_Base ai_base;
        ai_base = (AI_Base) other.transform.parent.GetComponent(typeof(AI_Base));
        // Colliders whose parent carries no AI_Base are ignored.
        if(!ai_base) return;
        if(Enter) ai_base.setAttack(true, isLeft);
        else ai_base.setAttack(false, isLeft);
    }
    
    public virtual  void OnTriggerEnter( Collider other  ){
        if(other.tag == "NPC" || other.tag == "Hostage") checkAttackStatus(other, true);
    }
    
    public virtual  void OnTriggerExit( Collider other  ){
        if(other.tag == "NPC" || other.tag == "Hostage") checkAttackStatus(other, false);
    }
    
    public virtual  void Main(){
    }
}
