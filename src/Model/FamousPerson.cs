/*
 * Holds one entry with a player id, role id, nickname, level, status and isSelf. It is filled
 * either all at once through the six-argument constructor or one property at a time after the
 * empty one.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 名人堂对象模型
    /// </summary>
    public class FamousPerson
    {
        public FamousPerson()
        {
        }
        public FamousPerson(int playerId, int roleId, string nickname, int level, int status, int isSelf)
        {
            this.playerId = playerId;
            this.roleId = roleId;
            this.nickname = nickname;
            this.level = level;
            this.status = status;
            this.isSelf = isSelf;
        }

        public int playerId
        {
            get;
            set;
        }

        public int roleId
        {
            get;
            set;
        }

        public string nickname
        {
            get;
            set;
        }

        public int level
        {
            get;
            set;
        }

        public int status
        {
            get;
            set;
        }

        /// <summary>
        /// isSelf is an int, not a bool, so checks must compare it against a number. Nothing here
        /// limits it to 0 or 1.
        /// </summary>
        public int isSelf
        {
            get;
            set;
        }
    }
}
