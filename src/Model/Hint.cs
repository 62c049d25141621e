/*
 * Holds one scrolling hint as a numeric type plus its text.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 页面滚动提示
    /// </summary>
    public class Hint
    {
        public Hint() { }
        public Hint(int type, string content)
        {
            this.type = type;
            this.content = content;
        }
        /// <summary>
        /// 提示的类型：1为系统公告，2为用户中奖提示,3为用户房间内求好友
        /// </summary>
        public int type{get;set;}

        /// <summary>
        /// content is stored as given, with no null or length check.
        /// </summary>
        public string content { get; set; }
    }
}
