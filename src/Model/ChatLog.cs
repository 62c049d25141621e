/*
 * Holds one chat log entry made of the sender's id, the message text and the send time, all
 * settable after construction.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 与用户聊天日志
    /// </summary>
    public class ChatLog
    {
        public ChatLog()
        { }
        /// <summary>
        /// The send time is stored as the given string and is not parsed.
        /// </summary>
        public ChatLog(int sendUid, string msg, string sendTime)
        {
            this.sendUid = sendUid;
            this.msg = msg;
            this.sendTime = sendTime;
        }

        /// <summary>
        /// Log字段
        /// </summary>
        public string msg { get; set; }
        public string sendTime { get; set; }
        public int sendUid { get; set; }
    }
}
