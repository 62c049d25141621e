/*
 * Groups a player's info with two untyped lists. The constructor creates all three, so a newly
 * built instance has no null fields.
 */
using System.Collections;

namespace Lantatix.Model
{
    public class PlayerMessage
    {
        public PlayerInfo playerInfo;
        /// <summary>
        /// 玩家活动
        /// </summary>
        public ArrayList active;

        /// <summary>
        /// 以物换物
        /// </summary>
        public ArrayList gift;

        public PlayerMessage()
        {
            playerInfo = new PlayerInfo();
            active = new ArrayList();
            gift = new ArrayList();
        }

    }
}
