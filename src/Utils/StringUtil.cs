/*
 * Each public method passes its Java method name, and any string argument, to CallActivity, which
 * looks up the Unity player's current activity and calls that method on it.
 */
using UnityEngine;

namespace Lantatix.Utils
{
	/// <summary>
	/// Calls into the phone's Java side: share, SMS, update and the Alipay purchase.
	/// </summary>
	public class StringUtil
	{
		static void CallActivity(string method, params object[] args)
		{
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				// args reaches the Java method as its argument list, so the activity's method must
				// take them in this order.
				activity.Call(method, args);
			}
		}

		public static void ShareMethod()
		{
			CallActivity("ShareMethod");
		}

		public static void shareBySMS(string content)
		{
			CallActivity("shareBySMS", content);
		}

		public static void UpdateVersion()
		{
			CallActivity("UpdateVersion");
		}

		public static void BuyByAlipay(string orderInfo)
		{
			CallActivity("BuyByAlipay", orderInfo);
		}
	}
}
