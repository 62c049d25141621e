using System.Collections;

namespace Lantatix.Model
{
    /// <summary>
    /// End-of-round result. The lists are untyped ArrayList, so readers must cast each element.
    /// </summary>
    public class OverMj
    {

        /// <summary>
        /// 胡牌类型标志
        /// </summary>
        public int overType {get;set;}

        /// <summary>
        /// 胡牌类型
        /// </summary>
        public ArrayList huType;

        /// <summary>
        /// 第一手牌
        /// </summary>
        public ArrayList standCards2;
        /// <summary>
        /// 第二手牌
        /// </summary>
        public ArrayList standCards3;
        /// <summary>
        /// 第三手牌
        /// </summary>
        public ArrayList standCards4;
        /// <summary>
        /// 贵阳牌
        /// </summary>
        public ArrayList standCards1;

        /// <summary>
        /// 总的积分
        /// </summary>
        public ArrayList endScore;

        /// <summary>
        /// 番
        /// </summary>
        public int fanJi {get;set;}

        /// <summary>
        /// 翻到的鸡
        /// </summary>
        public int chickenCard {get;set;}

        /// <summary>
        /// 构造
        /// </summary>
        public OverMj()
        {
            // Each list starts empty rather than null, so it can be read without a null check.
            huType = new ArrayList();
            standCards2 = new ArrayList();
            standCards3 = new ArrayList();
            standCards4 = new ArrayList();
            endScore = new ArrayList();
            standCards1 = new ArrayList();
        }
    }
}
