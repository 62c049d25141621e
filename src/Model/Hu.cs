/*
 * Holds two ints, seat and type, and has only the default constructor.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 胡牌
    /// </summary>
    public class Hu
    {
        public int seat { get; set; }
        public int type { get; set; }
    }
}
