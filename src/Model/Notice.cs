/*
 * Holds one notice as a plain data object: a numeric type, text content, and two labelled buttons
 * that each have a link. It has no behaviour. Callers either fill the properties after the empty
 * constructor or pass all six values at once.
 */
namespace Lantatix.Model
{
    public class Notice
    {

        public Notice()
        { }
        /// <summary>
        /// Copies the six arguments in order onto the matching properties. No value is checked, so
        /// null text or links are stored as given.
        /// </summary>
        public Notice(
           int type,
           string leftButtonText,
           string leftButtonLink,
           string rightButtonText,
           string rightButtonLink,
           string content
            )
        {
            this.type = type;
            this.leftButtonText = leftButtonText;
            this.leftButtonLink = leftButtonLink;
            this.rightButtonText = rightButtonText;
            this.rightButtonLink = rightButtonLink;
            this.content = content;
        }

        /// <summary>
        /// 类型 弹框 头条
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 左按键文字
        /// </summary>
        public string leftButtonText { get; set; }
        /// <summary>
        /// 左按键链接
        /// </summary>
        public string leftButtonLink { get; set; }
        /// <summary>
        /// 右按键文字
        /// </summary>
        public string rightButtonText { get; set; }
        /// <summary>
        /// 右按键链接
        /// </summary>
        public string rightButtonLink { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string content { get; set; }

    }
}
