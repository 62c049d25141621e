/*
 * Every 5 seconds, applies the saved "volume" preference to every AudioSource and UIButtonSound
 * found under this object in Start; children added later are not picked up.
 */
using UnityEngine;

namespace Lantatix.Utils
{
	public class AudioControll : MonoBehaviour {
		
		AudioSource[] audios;
		UIButtonSound[] buttonSounds;
	
		void Start () {
			
			audios = transform.GetComponentsInChildren<AudioSource>();
			
			buttonSounds = transform.GetComponentsInChildren<UIButtonSound>();
			
			InvokeRepeating("ControllVolume", 0, 5.0f);
		}
	
		void Update () {
		
		}
		
		void ControllVolume() {
			
			int audioCount = audios.Length;
			
			for(int i = 0; i < audioCount; i++)
			{
				// PlayerPrefs.GetFloat returns 0 for a missing key, so all sources stay silent
				// until a volume is saved.
				audios[i].volume = PlayerPrefs.GetFloat("volume");
			}
			
			int buttonSoundCount = buttonSounds.Length;
			
			for(int i = 0; i < buttonSoundCount; i++)
			{
				buttonSounds[i].volume =PlayerPrefs.GetFloat("volume");
			}
		}
	}
}
