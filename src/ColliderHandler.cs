/*
 * Tilts four referenced collider objects about z by one shared angle, half the gap between the
 * current horizontal field of view and base_hFOV.
 */
using UnityEngine;

[System.Serializable]
public class ColliderHandler : MonoBehaviour {
    
    public GameObject inside_left;
    
    public GameObject inside_right;
    
    public GameObject outside_left;
    
    public GameObject outside_right;
    
    public float base_hFOV ;
    
    private float current_hFOV;
    
    public ColliderHandler(){
        // Default only; a value set in the Inspector replaces it.
        base_hFOV = 31.7922f;
    }
    
    public virtual  void Start(){
        current_hFOV = Util.getHFOV();
        
        if(current_hFOV != base_hFOV)
        {
            // For example, a field of view of 35.7922 gives (35.7922 - 31.7922) / 2 = 2 degrees.
            var adjust_degree = (current_hFOV - base_hFOV) / 2;
            inside_left.transform.Rotate(0, 0, adjust_degree);
            outside_left.transform.Rotate(0, 0, adjust_degree);
            inside_right.transform.Rotate(0, 0, adjust_degree);
            outside_right.transform.Rotate(0, 0, adjust_degree);
        }
    }
    
    public virtual  void Update(){
    }
    
    public virtual  void Main(){
    }
}
