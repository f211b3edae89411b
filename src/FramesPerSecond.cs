/*
 * Averages the per-frame rate over each UpdateInterval seconds, writes it to FPSText, then resets
 * the counters for the next interval.
 */
using UnityEngine;

public class FramesPerSecond : MonoBehaviour 
{
	public SpriteText FPSText;
	
	public float UpdateInterval = 0.5f;
	
	private float Accumulated = 0.0f;
	private int Frames = 0;
	private float TimeLeft;

    void Start() 
	{
		TimeLeft = UpdateInterval;    
	}
	
	void Update() 
	{
		TimeLeft -= Time.deltaTime;
        // Each frame adds timeScale/deltaTime, so at timeScale 1 and 60 fps it adds 60.
        Accumulated += Time.timeScale/Time.deltaTime;
		Frames++;
		
       	if( TimeLeft <= 0.0 )
       	{
			float fps = Accumulated/Frames;
			FPSText.Text = System.String.Format("FPS: {0:F2}",fps);
			
			TimeLeft = UpdateInterval;
			Accumulated = 0.0f;
			Frames = 0;
        }
    }       
}
