using UnityEngine;
using UnityEngine.UI;

public class ShowFps : MonoBehaviour
{
  //FPS accumulated over the interval
  private float accum = 0;
  //Frames drawn over the interval
  private int frames = 0;
  //Left time for current interval
  private float timeleft = 0;

	public int FramesCount;
	public string fpsStr;
	public bool showFps=true;
	//How often should the number update
	public float updateInterval = 0.5F;

	public Text fpsText;

	void Start()
	{
		// With showFps off the object is deactivated and nothing else in Start runs.
		if (showFps) {
		} else {
			gameObject.SetActive (false);
			return;
		}
		if (fpsText == null)
		{
			this.enabled = false;
			gameObject.SetActive (false);
			return;
		}
		else
		{
			if (fpsText != null)
			{
				fpsText.text = string.Empty;
			}
		}

		timeleft = updateInterval;  
		// Kept across scene loads, but only once a text target exists.
		DontDestroyOnLoad(transform.gameObject);
	}

	void Update()
	{
		//Add current FPS to accumulated (FPS during interval)
		accum += (1/Time.unscaledDeltaTime);
		// Unscaled time keeps the counter unaffected by Time.timeScale, e.g. while paused.
		timeleft -= Time.unscaledDeltaTime;
		frames++;

		//Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			//display two fractional digits (f2 format)
			float fps = (accum / frames);
			// Averages per-frame FPS values, not frames over time: frames of 0.01 s and 0.03 s
			// give (100 + 33.3) / 2 = 66.7, not 2 / 0.04 = 50.
			fpsStr=("FPS" + fps.ToString("f2"));
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
		if (fpsText != null)
		{
			fpsText.text = fpsStr;
		}
	
	}
}
