/*
 * Bundles settable values with two list fields, yr and Rank. The constructor creates both lists
 * empty, so they are not null after construction unless reassigned.
 */
namespace Lantatix.Model
{
    using System.Collections;

    /// <summary>
    /// 亲友圈活动
    /// </summary>
    public class Huod
    {
        public Huod()
        {
            this.yr = new ArrayList();
            this.Rank = new ArrayList();
        }
        public bool isEnterYue { get; set; }
        public int change10 { get; set; }
        public int change30{ get; set; }
        public int change50 { get; set; }
        public int change100 { get; set; }
        public int drawCount { get; set; }
        //颜如秀
        public ArrayList yr;
        public ArrayList Rank;
        public string url { get; set; }
        public string prizeNum { get; set; }
        /// <summary>
        /// prizeContent is a field, not a property like prizeNum beside it.
        /// </summary>
        public string prizeContent;

        public string inviteCode { get; set; }
        public int zhouRank { get; set; }
        public string notice { get; set; }
    }

}
