using UnityEngine;

public class FPS : MonoBehaviour 
{
	public float updateInterval = 0.5f;
	
	private float accum = 0; // FPS accumulated over the interval
	private float frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	void Start()
	{
		// Needs a GUIText on the same object, or the counter disables itself.
		if( !GetComponent<GUIText>())
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;	
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Sums instantaneous frame rates scaled by timeScale, then averages them per interval.
		// Example: frames of 0.016 s each add 62.5, so 62.50 is shown.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0f )
		{
			guiText.text = "" +(accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
