/*
 * Hides the object it is attached to when that object is clicked, and disconnects the shared
 * Pomelo client when the application quits.
 */
using UnityEngine;
using Lantatix.Utils;

namespace Lantatix.Tooltip
{
	public class ClickCloseTip : MonoBehaviour {
	
		static UIEventListener.VoidDelegate gm;
	
	    void Start () {
	
			UIEventListener.Get(gameObject).onClick = (go) =>{
				go.SetActive(false);
			};
	
		}
	
	    void Update () {
			
		}
		
		void OnApplicationQuit() {
			
			PomeloClientUtils.DisconnectPclient();
		}
	}
}
