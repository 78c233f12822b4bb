using UnityEngine;

[System.Serializable]
public class TestWayPoint : MonoBehaviour
{
	public UILabel Text_WPC;	
	public Color textColor = Color.red;
	public float updateInterval = 0.1f;
	public bool showWPC = true;

	private float accum = 0f; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	void Awake()
	{
		useGUILayout = false;
	}

	void Start()
	{
		// When hidden, the label is cleared once and Update never writes to it.
		if (showWPC)
			Text_WPC.color = textColor;
		else
			Text_WPC.text = string.Empty;
		
		timeleft = updateInterval;
	}
	
	void Update()
	{
		// Interval ended - update GUI text and start new interval
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// The waypoint count and colour refresh every updateInterval seconds, not every frame.
		if (timeleft <= 0f)
		{
			if (showWPC)
			{
				int wpc = EnemyWayPoint.getCurrentAvailablePoints();
				// Index 0 of the arguments, e.g. "5 WayPoints".
				Text_WPC.text = string.Format("{00} WayPoints", wpc);
				// Fewer than 7 is red, 7 or 8 yellow, 9 or more green.
				if (wpc < 7)
					Text_WPC.color = Color.red;
				else if (wpc < 9)
					Text_WPC.color = Color.yellow;
				else
					Text_WPC.color = Color.green;
			}
			
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
}
