/*
 * Holds one user's account, profile, currency and room-state values as plain settable properties,
 * with no checks or behaviour of its own. Each constructor fills only some of the properties. Any
 * property a constructor does not set keeps its default, 0 for ints and null for strings, until it
 * is assigned. No constructor sets honor.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// App应用中进入用户房间后的用户的含义是比较丰富的
    /// 此实体用来代表用户在应用中的形象及所有属性和行为，如用户发表情，用户评级，财富显示
    /// </summary>
    public class AppUser
    {
        public AppUser(){}
        /// <summary>
        /// Sets only username, password and nickname. id, roleId, douNum and every other property
        /// stay 0 or null.
        /// </summary>
        public AppUser(string _username, string _password,string _nickname)
        {
            username = _username;
            password = _password;
            nickname = _nickname;
        }
        /// <summary>
        /// Same as the three-string form, plus roleId and douNum.
        /// </summary>
        public AppUser(string _username, string _password, string _nickname, int _roleId,int _douNum)
        {
            username = _username;
            password = _password;
            nickname = _nickname;
            roleId = _roleId;
            douNum = _douNum;
        }
        /// <summary>
        /// The playerId argument is stored in id, and username and password stay null. This is the
        /// only constructor that sets isReady and isLeave.
        /// </summary>
        public AppUser(int playerId, int roleId, string nickname, int isReady, int isLeave)
        {
            id = playerId;
            this.roleId = roleId;
            this.nickname = nickname;
            this.isReady = isReady;
            this.isLeave = isLeave;
        }

        /// <summary>
        /// Copies each argument into the property of the same name. It covers every property except
        /// isReady, isLeave and honor, which stay 0.
        /// </summary>
        public AppUser(int id, string username, string password, int roleId, string nickname, int douNum,
            int score, string registerTime, string lastLoginTime, int loginDays, string phone, int recharge,
            int vip, int level, int todayWin, int totalSession, string remainDealer, string lastOverTime)
        {
            this.id = id;
            this.username = username;
            this.password = password;
            this.roleId = roleId;
            this.nickname = nickname;
            this.douNum = douNum;
            this.score = score;
            this.registerTime = registerTime;
            this.lastLoginTime = lastLoginTime;
            this.loginDays = loginDays;
            this.phone = phone;
            this.recharge = recharge;
            this.vip = vip;
            this.level = level;
            this.todayWin = todayWin;
            this.totalSession = totalSession;
            this.remainDealer = remainDealer;
            this.lastOverTime = lastOverTime;
        }

        public int id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public int roleId { get; set; }
        public string nickname { get; set; }
        public int douNum { get; set; }
        public int score { get; set; }
        /// <summary>
        /// registerTime, lastLoginTime, remainDealer and lastOverTime are kept as strings, so
        /// nothing here parses them or checks their format.
        /// </summary>
        public string registerTime { get; set; }
        public string lastLoginTime { get; set; }
        public int loginDays { get; set; }
        public string phone { get; set; }
        public int recharge { get; set; }
        public int vip { get; set; }
        public int level { get; set; }
        public int todayWin { get; set; }
        public int totalSession { get; set; }
        public string remainDealer { get; set; }
        public string lastOverTime { get; set; }
        public int isReady { get; set; }
        public int isLeave { get; set; }
        public int honor { get; set; }
    }
}
