namespace Lantatix.Model
{
    /// <summary>
    /// 此类型定义了用户表情消息的通讯实体。
    /// </summary>
    public class BiaoQLtian
    {
        //动作演员的位置
        public int actor { get; set; }
        //表情种类
        public int type { get; set; }
        //表情目录
        public int action { get; set; }
    }
}
