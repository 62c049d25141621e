/*
 * Pairs an int id with an int count cnt, both 0 by default.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 金币，广播
    /// </summary>
    public class Gife
    {
        public Gife() { }
        public int id { get; set; }
        public int cnt { get; set; }
    }
}
