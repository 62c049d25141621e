/*
 * Supplies the client's fixed catalogs (props, tasks, chat phrases, levels, purchase items) and
 * the locally cached user record. Each catalog method builds a new ArrayList from literals on
 * every call, so callers get independent lists. The user record is JSON text kept in PlayerPrefs
 * under the key "user": WriteData2PlayerPrefs stores it as given, and ReadData2PlayerPrefs or
 * ReadUserInfo map JSON text to an AppUser with LitJson, returning null when there is nothing to
 * parse. The prop ids in readProp must stay in step with the id-to-name branches in getPropName.
 */
using System.Collections;
using Lantatix.Model;
using LitJson;
using UnityEngine;

namespace Lantatix.Utils
{
    /// <summary>
    /// Has only static members; the public constructor makes an object with no state.
    /// </summary>
    public class InitDataUtil
    {
        public InitDataUtil()
        {
        }


        /// <summary>
        /// Overwrites whatever was stored under "user" with the raw string, without checking that
        /// it is JSON, so malformed text only shows up when ReadData2PlayerPrefs parses it. Nothing
        /// here calls PlayerPrefs.Save, so when the value reaches disk depends on Unity's own
        /// PlayerPrefs saving.
        /// </summary>
        public static void WriteData2PlayerPrefs(string jsonStr)
        {
            Debuger.Log(jsonStr);
            PlayerPrefs.SetString("user", jsonStr);
        }

        public static AppUser ReadData2PlayerPrefs()
        {
            AppUser user = null;
            // GetString returns an empty string for a key that was never written, so on a first
            // launch the check below fails and the method returns null.
            string jsonData = PlayerPrefs.GetString("user");
            Debuger.Log("Login: " + jsonData);
            if (jsonData != null && jsonData != string.Empty)
            {
                // LitJson fills an AppUser from the stored text; text that is not valid JSON makes
                // the mapper throw, and this method does not catch it.
                user = JsonMapper.ToObject<AppUser>(jsonData);
            }
            return user;
        }


        /// <summary>
        /// Parses user JSON handed in by the caller without touching PlayerPrefs, and filters input
        /// by length rather than only by emptiness.
        /// </summary>
        public static AppUser ReadUserInfo(string jsonStr)
        {
            AppUser user = null;
            // Only strings longer than 20 characters are parsed: null, "" or a bare "{}" (2
            // characters) all return null, while a 21-character JSON object goes to JsonMapper.
            if (jsonStr != null && jsonStr.Length > 20)
            {
                user = JsonMapper.ToObject<AppUser>(jsonStr);
            }
            return user;
        }


        /// <summary>
        /// Builds the eight props with ids 1 through 8 in ascending order, so list index i holds id
        /// i + 1. Each description is a run of spaces, the prop name wrapped in bracket markup, a
        /// newline and the body text; the four-character name of id 5 gets fewer leading spaces
        /// than the three-character names.
        /// </summary>
        public static ArrayList readProp()
        {
            ArrayList propArray = new ArrayList();
            Prop prop = new Prop(1, "洋芋粑", "                     [0000ff]洋芋粑[-]\n好友上限为10个，达到上限后可使用洋芋粑继续加好友，每次消耗1个。\n", 5000);
            propArray.Add(prop);
            Prop prop2 = new Prop(2, "茅台酒", "                     [0000ff]茅台酒[-]\n男士最爱礼物,购买后可以在游戏、好友等界面,点击头像赠送给你的好友,在战绩可以查看自己收到的礼物。\n", 8888);
            propArray.Add(prop2);
            Prop prop3 = new Prop(3, "玫瑰花", "                     [0000ff]玫瑰花[-]\n女士最爱礼物,购买后可以在游戏、好友等界面,点击头像赠送给你的好友,在战绩可以查看自己收到的礼物。\n", 8888);
            propArray.Add(prop3);
            Prop prop4 = new Prop(4, "牛肉粉", "                     [0000ff]牛肉粉[-]\n小孩最爱礼物,购买后可以在游戏、好友等界面,点击头像赠送给你的好友,在战绩可以查看自己收到的礼物。\n", 6666);
            propArray.Add(prop4);
            Prop prop5 = new Prop(5, "都匀毛尖", "                   [0000ff]都匀毛尖[-]\n老人最爱礼物,购买后可以在游戏、好友等界面,点击头像赠送给你的好友,在战绩还可以查看自己收到的礼物。\n", 6666);
            propArray.Add(prop5);
            Prop prop6 = new Prop(6, "丝娃娃", "                     [0000ff]丝娃娃[-]\n丝娃娃达人享有签到积分、大厅游戏积分、任务奖励豆豆和积分、天天转盘抽奖次数翻倍等特权,有效期为一周,可累加使用。\n", 50000);
            propArray.Add(prop6);
            Prop prop7 = new Prop(7, "折耳根", "                     [0000ff]折耳根[-]\n挖宝\n", 1000);
            propArray.Add(prop7);
            Prop prop8 = new Prop(8, "豆腐果", "                     [0000ff]豆腐果[-]\n送好友\n", 20000);
            propArray.Add(prop8);
            return propArray;
        }


        /// <summary>
        /// Returns the same name readProp gives each id, e.g. 3 gives 玫瑰花. Any id outside 1 to 8,
        /// including 0 and negatives, passes every branch and yields string.Empty, not null, so a
        /// prop added to readProp without a branch here looks up as empty.
        /// </summary>
        public static string getPropName(int id)
        {
            string name = string.Empty;
            if (id == 1)
            {
                name = "洋芋粑";
            }
            else if (id == 2)
            {
                name = "茅台酒";
            }
            else if (id == 3)
            {
                name = "玫瑰花";
            }
            else if (id == 4)
            {
                name = "牛肉粉";
            }
            else if (id == 5)
            {
                name = "都匀毛尖";
            }
            else if (id == 6)
            {
                name = "丝娃娃";
            }
            else if (id == 7)
            {
                name = "折耳根";
            }
            else if (id == 8)
            {
                name = "豆腐果";
            }
            return name;
        }

        /// <summary>
        /// Builds 38 tasks with ids 1 through 38 in order, so list index i holds id i + 1. Every
        /// entry passes 1 as the sixth argument and repeats its name as the last; the two integers
        /// before that vary, e.g. task 7 passes 5 and 10 while task 17 passes 100 and 1000. Tasks
        /// 26 to 33 name gift props from readProp (玫瑰花, 牛肉粉, 茅台酒, 都匀毛尖).
        /// </summary>
        public static ArrayList readTask()
        {
            ArrayList taskArray = new ArrayList();
            TaskAid task1 = new TaskAid(1, "拿抓", "注册捉鸡麻将游戏", 10, 1000, 1, "拿抓");
            taskArray.Add(task1);
            TaskAid task2 = new TaskAid(2, "背篼", "参与麻将游戏5局", 5, 100, 1, "背篼");
            taskArray.Add(task2);
            TaskAid task3 = new TaskAid(3, "霉是道坎", "在游戏中放炮8次", 10, 10, 1, "霉是道坎");
            taskArray.Add(task3);
            TaskAid task4 = new TaskAid(4, "炮灰", "在游戏中放炮20次", 30, 10, 1, "炮灰");
            taskArray.Add(task4);
            TaskAid task5 = new TaskAid(5, "哦嚯", "放炮清一色等大牌1次", 5, 10, 1, "哦嚯");
            taskArray.Add(task5);
            TaskAid task6 = new TaskAid(6, "老背背", "别人放炮胡牌1次", 5, 10, 1, "老背背");
            taskArray.Add(task6);
            TaskAid task7 = new TaskAid(7, "冒皮皮", "平胡1次", 5, 10, 1, "冒皮皮");
            taskArray.Add(task7);
            TaskAid task8 = new TaskAid(8, "鬼头刀把", "胡牌清一色1次", 10, 20, 1, "鬼头刀把");
            taskArray.Add(task8);
            TaskAid task9 = new TaskAid(9, "幺不倒台", "胡牌大对子1次", 10, 20, 1, "幺不倒台");
            taskArray.Add(task9);
            TaskAid task10 = new TaskAid(10, "葫芦娃", "胡牌小七对1次", 10, 20, 1, "葫芦娃");
            taskArray.Add(task10);
            TaskAid task11 = new TaskAid(11, "仙", "胡牌清龙背1次", 30, 200, 1, "仙");
            taskArray.Add(task11);
            TaskAid task12 = new TaskAid(12, "金手指", "报听并胡牌1局", 30, 200, 1, "金手指");
            taskArray.Add(task12);
            TaskAid task13 = new TaskAid(13, "蛙旺", "1局获得30番以上盈利", 30, 200, 1, "蛙旺");
            taskArray.Add(task13);

            TaskAid task14 = new TaskAid(14, "清风拂面", "胡牌清一色10次", 30, 300, 1, "清风拂面");
            taskArray.Add(task14);
            TaskAid task15 = new TaskAid(15, "凶玩家嘞", "胡牌大对子10次", 30, 300, 1, "凶玩家嘞");
            taskArray.Add(task15);
            TaskAid task16 = new TaskAid(16, "搞到事哦", "胡牌小七对10次", 30, 300, 1, "搞到事哦");
            taskArray.Add(task16);
            TaskAid task17 = new TaskAid(17, "神", "胡牌清龙背10次", 100, 1000, 1, "神");
            taskArray.Add(task17);
            TaskAid task18 = new TaskAid(18, "点石成金", "报听并胡牌10局", 100, 1000, 1, "点石成金");
            taskArray.Add(task18);
            TaskAid task19 = new TaskAid(19, "弹得很", "累计10局获得30番以上盈利", 100, 1000, 1, "弹得很");
            taskArray.Add(task19);
            TaskAid task20 = new TaskAid(20, "养鸡嘞", "一局牌捉9个鸡", 10, 20, 1, "养鸡嘞");
            taskArray.Add(task20);
            TaskAid task21 = new TaskAid(21, "阴包谷", "一局牌得2坎爬坡豆", 10, 20, 1, "阴包谷");
            taskArray.Add(task21);
            TaskAid task22 = new TaskAid(22, "庄主", "连续坐10庄", 50, 500, 1, "庄主");
            taskArray.Add(task22);
            TaskAid task23 = new TaskAid(23, "广交良友", "加好友20个", 30, 300, 1, "广交良友");
            taskArray.Add(task23);
            TaskAid task24 = new TaskAid(24, "很有爱", "送出任何一个礼物道具", 5, 10, 1, "很有爱");
            taskArray.Add(task24);
            TaskAid task25 = new TaskAid(25, "不错哦", "收到任何一个礼物道具", 5, 10, 1, "不错哦");
            taskArray.Add(task25);
            TaskAid task26 = new TaskAid(26, "花痴", "送出20朵玫瑰花", 30, 300, 1, "花痴");
            taskArray.Add(task26);
            TaskAid task27 = new TaskAid(27, "盯得很", "收到20朵玫瑰花", 30, 300, 1, "盯得很");
            taskArray.Add(task27);
            TaskAid task28 = new TaskAid(28, "请你吃粉", "送出20碗牛肉粉", 30, 300, 1, "请你吃粉");
            taskArray.Add(task28);

            TaskAid task29 = new TaskAid(29, "吃豁皮", "收到20碗牛肉粉", 30, 300, 1, "吃豁皮");
            taskArray.Add(task29);
            TaskAid task30 = new TaskAid(30, "以酒会友", "送出20瓶茅台酒", 30, 300, 1, "以酒会友");
            taskArray.Add(task30);
            TaskAid task31 = new TaskAid(31, "老哥子", "收到20瓶茅台酒", 30, 300, 1, "老哥子");
            taskArray.Add(task31);
            TaskAid task32 = new TaskAid(32, "茶道卓绝", "送出20杯都匀毛尖", 30, 300, 1, "茶道卓绝");
            taskArray.Add(task32);
            TaskAid task33 = new TaskAid(33, "品茗居士", "收到20杯都匀毛尖", 30, 300, 1, "品茗居士");
            taskArray.Add(task33);
            TaskAid task34 = new TaskAid(34, "憨吃哑涨", "累计吃肠旺面10碗", 30, 300, 1, "憨吃哑涨");
            taskArray.Add(task34);
            TaskAid task35 = new TaskAid(35, "肚里能撑船", "累计吃肠旺面80碗", 100, 1000, 1, "肚里能撑船");
            taskArray.Add(task35);
            TaskAid task36 = new TaskAid(36, "赌侠", "等级坐骑为法拉利", 88, 10000, 1, "赌侠");
            taskArray.Add(task36);
            TaskAid task37 = new TaskAid(37, "赌王", "等级坐骑为直升机", 888, 20000, 1, "赌王");
            taskArray.Add(task37);
            TaskAid task38 = new TaskAid(38, "雀神", "等级坐骑为为公务机", 8888, 30000, 1, "雀神");
            taskArray.Add(task38);
            return taskArray;
        }

        /// <summary>
        /// Builds 23 preset chat phrases with ids 1 through 23, so an id and its list index differ
        /// by one.
        /// </summary>
        public static ArrayList DuiHuaName()
        {
            ArrayList duihuaList = new ArrayList();
            Duihua dh = new Duihua(1, "哎,太霉哦!!!");
            duihuaList.Add(dh);
            Duihua dh2 = new Duihua(2, "打嘛,要勒就是你啊张");
            duihuaList.Add(dh2);
            Duihua dh3 = new Duihua(3, "搞快点嘛");
            duihuaList.Add(dh3);
            Duihua dh4 = new Duihua(4, "紧到摸不到");
            duihuaList.Add(dh4);
            Duihua dh5 = new Duihua(5, "快点打嘛,瞌睡都来哦");
            duihuaList.Add(dh5);
            Duihua dh6 = new Duihua(6, "你好摸哦");
            duihuaList.Add(dh6);
            Duihua dh7 = new Duihua(7, "这牌好烂哦,咋个打嘛");
            duihuaList.Add(dh7);
            Duihua dh8 = new Duihua(8, "为乃受伤勒总是我");
            duihuaList.Add(dh8);
            Duihua dh9 = new Duihua(9, "小心放炮哈");
            duihuaList.Add(dh9);
            Duihua dh10 = new Duihua(10, "血战到天亮");
            duihuaList.Add(dh10);
            Duihua dh11 = new Duihua(11, "咋个还没得叫哦");
            duihuaList.Add(dh11);
            Duihua dh12 = new Duihua(12, "这也叫牌？太烂哦");
            duihuaList.Add(dh12);
            Duihua dh13 = new Duihua(13, "下叫哦");
            duihuaList.Add(dh13);
            Duihua dh14 = new Duihua(14, "跟到起");
            duihuaList.Add(dh14);
            Duihua dh15 = new Duihua(15, "不会打就跟到吗");
            duihuaList.Add(dh15);

            Duihua dh16 = new Duihua(16, "启一张");
            duihuaList.Add(dh16);
            Duihua dh17 = new Duihua(17, "呦,进张");
            duihuaList.Add(dh17);
            Duihua dh18 = new Duihua(18, "不错,想哪样来哪样");
            duihuaList.Add(dh18);
            Duihua dh19 = new Duihua(19, "哎,摸起要不起");
            duihuaList.Add(dh19);
            Duihua dh20 = new Duihua(20, "麻将有首歌,上碰下自摸");
            duihuaList.Add(dh20);
            Duihua dh21 = new Duihua(21, "等得就是你");
            duihuaList.Add(dh21);
            Duihua dh22 = new Duihua(22, "你牌打的太好了");
            duihuaList.Add(dh22);
            Duihua dh23 = new Duihua(23, "谓唷,金鸡下叫");
            duihuaList.Add(dh23);
            return duihuaList;
        }


        /// <summary>
        /// Builds 14 levels with ids 1 through 14; every entry passes the same 0 and 1000, so
        /// entries differ only by id and name. The names of levels 12, 13 and 14 are the words used
        /// in the requirement text of tasks 36, 37 and 38 in readTask.
        /// </summary>
        public static ArrayList level()
        {
            ArrayList levelArray = new ArrayList();
            Level level = new Level(1, "独轮车", 0, 1000);
            levelArray.Add(level);
            Level level2 = new Level(2, "单车", 0, 1000);
            levelArray.Add(level2);
            Level level3 = new Level(3, "电动车", 0, 1000);
            levelArray.Add(level3);
            Level level4 = new Level(4, "豪华摩托", 0, 1000);
            levelArray.Add(level4);
            Level level5 = new Level(5, "QQ车", 0, 1000);
            levelArray.Add(level5);
            Level level6 = new Level(6, "捷达", 0, 1000);
            levelArray.Add(level6);
            Level level7 = new Level(7, "帕萨特", 0, 1000);
            levelArray.Add(level7);
            Level level8 = new Level(8, "JEEP", 0, 1000);
            levelArray.Add(level8);
            Level level9 = new Level(9, "奥迪", 0, 1000);
            levelArray.Add(level9);
            Level level10 = new Level(10, "宝马", 0, 1000);
            levelArray.Add(level10);
            Level level11 = new Level(11, "奔驰", 0, 1000);
            levelArray.Add(level11);
            Level level12 = new Level(12, "法拉利", 0, 1000);
            levelArray.Add(level12);
            Level level13 = new Level(13, "直升机", 0, 1000);
            levelArray.Add(level13);
            Level level14 = new Level(14, "公务机", 0, 1000);
            levelArray.Add(level14);
            return levelArray;
        }

        /// <summary>
        /// 返回设置好数据的豆豆数据类型对象
        /// </summary>
        public static Items getItemsInfo(int index)
        {
            // Rebuilds the four items on every call and returns the one at the zero-based index: 0
            // to 3 are valid, e.g. 1 yields the entry whose third argument is "18", while 4 or a
            // negative index makes the ArrayList indexer throw ArgumentOutOfRangeException. In
            // each entry the third string matches the amount written in its description.
            ArrayList itemList = new ArrayList();
            itemList.Add(new Items("6万豆豆", "花费6RMB购买6万豆豆", "6"));
            itemList.Add(new Items("20万豆豆", "花费18RMB购买20万豆豆", "18"));
            itemList.Add(new Items("36万豆豆", "花费30RMB购买36万豆豆", "30"));
            itemList.Add(new Items("108万豆豆", "花费88RMB购买108万豆豆", "88"));
            Items item = (Items)itemList[index];
            return item;
        }

    }
}
