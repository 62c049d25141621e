namespace Lantatix.Utils
{
	/// <summary>
	/// The result codes that the server's replies carry.
	/// </summary>
	public class Code
	{
		public const int OK = 200;
		public const int FAIL = 500;
	}
}
