/*
 * Holds a player's profile fields as a data object. The properties are set directly or through one
 * of three constructors, and each constructor fills a different subset, leaving the rest at 0 or
 * null.
 */
using LitJson;

namespace Lantatix.Model
{
    public class Palyer
    {

        public Palyer()
        { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_imageId">用户头像</param>
        /// <param name="_number">用户手机号码</param>
        /// <param name="_nickname">用户名</param>
        /// <param name="_grade">等级</param>
        public Palyer(int _imageId, string _number, string _nickname, int _grade)
        {
            // Leaves score, friendId and fstatus at 0, so a player built here reads score 0.
            this.imageId = _imageId;
            this.number = _number;
            this.nickname = _nickname;
            this.grade = _grade;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_imageId">用户头像</param>
        /// <param name="_nickname">用户名</param>
        /// <param name="_grade">等级</param>
        /// <param name="_score">积分</param>
        public Palyer(int _imageId, string _nickname, int _grade,int _score)
        {
            // The third argument picks the overload: it is an int here and a string above. Here
            // the fourth int becomes score, number stays null, and friendId and fstatus stay 0.
            this.imageId = _imageId;
            this.nickname = _nickname;
            this.grade = _grade;
            this.score = _score;
        }

        /// <summary>
        /// 好友构造函数
        /// </summary>
        /// <param name="_imageId">用户头像</param>
        /// <param name="_friendId">用户id</param>
        /// <param name="_nickname">用户名</param>
        /// <param name="_grade">等级</param>
        /// <param name="_status">在线状态</param>
        private Palyer(int _imageId, int _friendId, string _nickname, int _grade, int _status)
        {
            // Because it is private, this friend form can only be called inside Palyer. Elsewhere,
            // friendId and fstatus are set through their public setters.
            this.imageId = _imageId;
            this.friendId = _friendId;
            this.nickname = _nickname;
            this.grade = _grade;
            this.fstatus = _status;
        }

        public int imageId { get; set; }

        public string number { get; set; }

        public string nickname { get; set; }

        public int grade { get; set; }

        public int score { get; set; }

        public int friendId { get; set; }

        public int fstatus { get; set; }
    }
}
