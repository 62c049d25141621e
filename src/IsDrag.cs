/*
 * Plays the "DragAduio" audio source when a press comes after a drag.
 */
using UnityEngine;

public class IsDrag : MonoBehaviour {
	
	private bool drag = false;
	private int pressCount = 0;
	private float x = 0;

    void Start () {

	}
	
    void Update () {
		
	}
	
	void OnDrag()
	{
		drag = true;		
	}
	
	void OnPress()
	{
		pressCount++;
		// The sound plays only on an even press count after a drag, e.g. counts 1 then 2; both
		// counters then reset.
		if((drag) && (pressCount%2 == 0))
		{
			AudioSource audio = GameObject.Find("DragAduio").GetComponent<AudioSource>();
			audio.Play();
			pressCount = 0;
			drag = false;
		}
	}	
}
