// Stand-in for the camera's night-vision image effect: it keeps whether it is on and draws nothing.
using UnityEngine;

public class NightVisionEffect : MonoBehaviour { }
