/*
 * Carries one player's values in a result record as settable properties that start at 0 or null.
 * There is no logic here, so the caller must fill every value it needs.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 整体的结果，玩家ID，昵称，橙子，下注金币数，赢得金币数。
    /// </summary>
    public class EndMj
    {
        public EndMj()
        { }
        public int playerId { get; set; }
        public string nickname { get; set; }
        public int roleId { get; set; }
        public int hu { get; set; }
        public int fang { get; set; }
        public int ji{ get; set; }
        public int gang{ get; set; }
        public int zhuang{ get; set; }
        public int dou { get; set; }
        public int score { get; set; }
        public int flag { get; set; }

        /// <summary>
        /// winnumb, canyu, yingli, jiNum and beishu are plain ints like the rest and read as 0
        /// unless assigned.
        /// </summary>
        public int winnumb { get; set; }
        public int canyu { get; set; }

        public int yingli { get; set; }
        public int jiNum { get; set; }

        public int beishu { get; set; }
    }
}
