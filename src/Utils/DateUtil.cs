using System;

namespace Lantatix.Utils
{
	/// <summary>
	/// Dates in the fixed-width text the server uses, so that they compare as strings.
	/// </summary>
	public class DateUtil
	{
		public static string getNowTime()
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
