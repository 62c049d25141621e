/*
 * Turns the object by -speed degrees about Z every frame, so the spin rate follows the frame rate.
 */
using UnityEngine;
using Lantatix.Utils;

public class Rotate : MonoBehaviour {
    
    public float speed = 8.0f;
	
	void Start () {
	}	

	void Update () {

		transform.Rotate(0, 0, -speed);
	}
}
