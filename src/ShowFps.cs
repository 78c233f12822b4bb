/*
 * A debug helper that shows frame and vertex rates in a red GUIText and spawns clones of GO for
 * load testing. Awake raises the target frame rate, and Start finds a mesh and adds the GUIText if
 * it is absent. LateUpdate rewrites the text each frame. OnGUI offers buttons to add or delete
 * clones, tracked in goArray, and to toggle the Animator on GO and on every clone.
 */
using UnityEngine;

[System.Serializable]
public class ShowFps : MonoBehaviour
{
	Mesh mesh;
    public bool showFps=false;
	public bool showVps=false;
	
	public GameObject GO;
	
	public bool isEnabled = true;
	
	public bool isGOEnabled = true;
	
	public UnityScript.Lang.Array goArray = new UnityScript.Lang.Array();
	
	void Awake()
	{
		if (Debug.isDebugBuild)
			Debug.Log( " ShowFps - Application.targetFrameRate= " + Application.targetFrameRate);
		
		Application.targetFrameRate = 300;
	}
	
	void Start()
	{
		if (Debug.isDebugBuild)
			Debug.Log( " ShowFps - Awake ");
		
		mesh = (Mesh)FindObjectOfType(typeof(Mesh));
		
		if (!GetComponent<GUIText>() )
			gameObject.AddComponent(typeof(GUIText));
		
		GetComponent<GUIText>().material.color = Color.red;
		
		// GUIText positions are in viewport units, so this centers the text horizontally, 14% up
		// from the bottom.
		GetComponent<GUIText>().transform.position =  new Vector3(0.5f, 0.14f ,0);
	}

    void LateUpdate()
    {
        string text=string.Empty;
        float deltaTime = Time.smoothDeltaTime;
		
		// A zero smoothed delta would divide by zero below, so 1 is used instead; a delta of 0.02
		// s gives Fps:50.
		deltaTime = deltaTime != 0 ? deltaTime : 1;
        if (mesh && showVps)
        {
            int vps = (int)(mesh.vertexCount / deltaTime);
            // The Vps and Fps parts are joined with no separator.
            text += "Vps:" + vps;
        }

        if (showFps)
        {
            int fps = (int)(1.0f / deltaTime);
            text += "Fps:" + fps;
        }
        GetComponent<GUIText>().text = text;
    }
	
	void OnGUI()
	{
		int i = 0;
		float x = 5;
		float y = 20;

        float width = Screen.width < 960 || Screen.height < 960 ? 80 : 160;
        float height = Screen.width < 960 || Screen.height < 960 ? 30 : 60;
	
		GameObject go;
			
		if (GUI.Button(new Rect(x, y, width, height), "Add(" + goArray.length + ")"))
		{
			go = (GameObject)Instantiate(GO);
			go.transform.localPosition = GO.transform.localPosition;
			Vector3 pos = go.transform.localPosition;
			// Each clone sits 0.8 further along x than the last: with two clones already present,
			// the new one goes to GO.x + 2.4.
			pos.x = GO.transform.localPosition.x + goArray.length * 0.8f + 0.8f;
			go.transform.localPosition = pos;
			go.transform.localRotation = GO.transform.localRotation;
			goArray.Add(go);
		}
		y += height + 5;
		
		// Only the newest clone is removed; y still advances when this button is hidden, so the
		// next button keeps its place.
		if(goArray.length > 0 && GUI.Button(new Rect(x, y, width, height), "Del"))
		{
			i = goArray.length -1;
			go = (GameObject)goArray[i];
			Destroy(go);
			goArray.RemoveAt(i);
		}
		y += height + 5;

		if (GUI.Button(new Rect(x, y, width, height), "animation:" + isEnabled))
		{
			isEnabled = !isEnabled;
			for(i = 0; i < goArray.length; i++)
			{
				go = (GameObject)goArray[i];
				Animator bodyAnimation = go.GetComponent<Animator>();
				bodyAnimation.enabled = isEnabled;
			}
			Animator anim = GO.GetComponent<Animator>();
			anim.enabled = isEnabled;
		}
	}
}
