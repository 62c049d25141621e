using System.Collections;
using UnityEngine;

namespace Lantatix.Model
{
    /// <summary>
    /// One move at the table: who acted, with which card, and who acts next with which options.
    /// </summary>
    public class PlayerMJ
    {

        /// <summary>
        /// 操作玩家
        /// </summary>
        public int actor { get; set; }

        /// <summary>
        /// 动作
        /// </summary>
        public int action { get; set; }

        /// <summary>
        /// 卡片
        /// </summary>
        public int cardId { get; set; }
        /// <summary>
        /// 下次操作玩家
        /// </summary>
        public int nextActor { get; set; }

        /// <summary>
        /// 下次动现
        /// </summary>
        public ArrayList nextActions;

        /// <summary>
        /// 牌的个数
        /// </summary>
        public int cardNum { get; set; }

        /// <summary>
        /// 前一玩家
        /// </summary>
        public int preActor { get; set; }

        
        /// <summary>
        /// 翻鸡
        /// </summary>
        public int isChicken { get; set; }

        /// <summary>
        /// 前一动作
        /// </summary>
        public int preAction { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public PlayerMJ()
        {

            // nextActions starts empty here rather than null.
            nextActions = new ArrayList();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="action"></param>
        /// <param name="cardId"></param>
        /// <param name="nextActor"></param>
        /// <param name="nextActions"></param>
        /// <param name="cardNum"></param>
        public PlayerMJ(int actor, int action, int cardId, int nextActor, ArrayList nextActions, int cardNum, int preActor, int isChicken, int preAction)
        {
            // nextActions keeps the caller's list reference, not a copy, so later changes to that
            // list show here, and a null argument stays null.
            this.actor = actor;
            this.action = action;
            this.cardId = cardId;
            this.nextActor = nextActor;
            this.nextActions = nextActions;
            this.cardNum = cardNum;
            this.preActor = preActor;
            this.isChicken = isChicken;
            this.preAction = preAction;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="nextActor"></param>
        /// <param name="nextActions"></param>
        /// <param name="cardNum"></param>
        public PlayerMJ(int cardId, int nextActor, ArrayList nextActions, int cardNum)
        {
            // Short form sets only the card and next-turn data. actor, action, preActor, preAction
            // and isChicken stay 0, and nextActions is whatever was passed, null included.
            this.cardId = cardId;
            this.nextActor = nextActor;
            this.nextActions = nextActions;
            this.cardNum = cardNum;
        }
    }
}
