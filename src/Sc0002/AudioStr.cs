/*
 * Keeps the assigned audio source alive across scene loads.
 */
using UnityEngine;
namespace Lantatix.Sc0002{
public class AudioStr : MonoBehaviour {
	public AudioSource audio;
 void Start () {
	DontDestroyOnLoad(audio);
	}
}
}
