/*
 * Holds one friend entry with role id, fid, nickname, level, status and infoNum, set through the
 * constructor or property by property.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 好友对象模型
    /// </summary>
    public class Friend
    {
        public Friend()
        {
        }
        /// <summary>
        /// The argument order differs from FamousPerson: roleId comes first, the id is fid, and
        /// infoNum is last. Since all of these but nickname are ints, the compiler cannot catch
        /// swapped arguments.
        /// </summary>
        public Friend(int roleId, int fid, string nickname, int level, int status, int infoNum)
        {
            this.roleId = roleId;
            this.fid = fid;
            this.nickname = nickname;
            this.level = level;
            this.status = status;
            this.infoNum = infoNum;
        }

        public int roleId
        {
            get;
            set;
        }
        public int fid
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

        public int infoNum
        {
            get;
            set;
        }
    }
}
