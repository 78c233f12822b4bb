/*
 * Turns this object about its z axis by half the difference between the current and base
 * horizontal field of view.
 */
using UnityEngine;

[System.Serializable]
public class ColliderAngleAdjust : MonoBehaviour {
    
    /// <summary>
    /// Static, so every instance shares one cached value, fetched only while it is still zero.
    /// </summary>
    [System.NonSerialized]
    static float current_hFOV;
    
    [System.NonSerialized]
    static float base_hFOV = 31.7922f;
    
    public virtual  void Start(){
        if(current_hFOV == 0) current_hFOV = Util.getHFOV();
        if(current_hFOV != base_hFOV)
        {
            var adjust_degree = (current_hFOV - base_hFOV) / 2;
            transform.Rotate(0, 0, adjust_degree);
        }
    }
    
    public virtual  void Main(){
    }
}
