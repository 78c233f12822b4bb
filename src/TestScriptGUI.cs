/*
 * A toggleable debug panel of two-column buttons for collider and render tests, level reload,
 * quit, level skipping and time scale. Awake caches the ColliderTest and RenderTest components
 * from the assigned objects, and Start fixes the button grid. OnGUI lays out rows from (200, 5),
 * showing only the toggle until debug is switched on. Sections whose test component is missing are
 * left out.
 */
using UnityEngine;

[System.Serializable]
public class TestScriptGUI : MonoBehaviour
{
	public GameObject colliderGO;
	private ColliderTest colliderTest;
	public GameObject renderGO;
	private RenderTest renderTest;
	
	private bool debug = false;
	private float x, y;
	private float width, height;
	private float widthPlus, heightPlus;

	void Start ()
	{
		x = 200; y = 5;
		// Buttons are 120x30 when either screen side is under 960 pixels, else 240x60; the Plus
		// values add a 5-pixel gap between cells.
		width = Screen.width < 960 || Screen.height < 960 ? 120 : 240;
		height = Screen.width < 960 || Screen.height < 960 ? 30 : 60;
		
		widthPlus = width + 5;
		heightPlus = height + 5;
	}

	void Awake()
	{
		if (colliderGO)
			colliderTest = colliderGO.GetComponent(typeof(ColliderTest)) as ColliderTest;

		if (renderGO)
			renderTest = renderGO.GetComponent(typeof(RenderTest)) as RenderTest;
	}
	
	void OnGUI()
	{
		// Local copies restart the layout at the origin on every OnGUI call and leave the fields
		// unchanged.
		float x = this.x; float y = this.y;		
			
		if (GUI.Button(new Rect(x, y, width, height), "Enable/Disable"))
			this.debug = !this.debug;
		
		if (colliderTest && debug)
		{
			y += this.heightPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Enable All"))
				colliderTest.RunTest(true, true);
			
			x += this.widthPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Disable All"))
				colliderTest.RunTest(false, false);
			
			x = this.x;
			y += this.heightPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Enable Building"))
				colliderTest.RunTest(true, true);
			
			x += this.widthPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Disable Building"))
				colliderTest.RunTest(false, true);
		}
		
		if (renderTest && debug)
		{
			x = this.x;
			y += this.heightPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Enable Rander"))
				renderTest.RunTest(true);
			
			x += this.widthPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Disable Rander"))
				renderTest.RunTest(false);
		}
		
		if (debug)
		{
			x = this.x; y += this.heightPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Restart Game"))
				Application.LoadLevel(Application.loadedLevel);
			
			x += this.widthPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Exit Game"))
				Application.Quit();

			x = this.x;
			y += this.heightPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Time + 0.1"))
				Time.timeScale += 0.1f;
			
			x += this.widthPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Time - 0.1"))
				Time.timeScale -= 0.1f;

			x = this.x;
			y += this.heightPlus;
			if (GUI.Button(new Rect(x, y, width, height), "(" + Time.timeScale + ")Time set 1"))
				Time.timeScale = 1;
			
			x += this.widthPlus;
			if (GUI.Button(new Rect(x, y, width, height), "Next Stage"))
			{
				// Wraps to the first scene after the last: with 4 scenes and scene 3 loaded, 4
				// becomes 0.
				int nextLevel = Application.loadedLevel + 1;
				if (nextLevel >= Application.levelCount)
					nextLevel = 0;
				Application.LoadLevel(nextLevel);
			}
		}
	}
}
