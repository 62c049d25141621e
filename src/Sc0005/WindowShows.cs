/*
 * Caches references to the game screen's UI objects in static fields and sets their starting
 * visibility. Awake finds each object by name or hierarchy path with GameObject.Find and, for
 * some, takes an NGUI component (UISprite, UILabel, UISlider, UIPanel) or an AudioSource. Start
 * then deactivates most of the objects, disables the sprites and labels, and stops the position
 * tweens. For objects active when the scene loads, Unity runs every Awake before any Start, so
 * other scripts can read these statics from their own Start onward. Each field is shared by the
 * whole program, and a second instance that awakes overwrites all of them.
 */
using UnityEngine;

namespace Lantatix.Sc0005{
	/**
	 * 游戏界面组件显示类
	 * **/
	public class WindowShows : MonoBehaviour {
		
		/// <summary>
		/// Static references outlive the scene objects they point to: after those objects are
		/// destroyed, Unity's overloaded equality makes the fields compare equal to null until
		/// Awake assigns them again.
		/// </summary>
		public static GameObject Panel_Result;      	//结算界面预设窗体
		public static GameObject MovingWindow;       	//摸牌过渡界面
		public static GameObject MahjongWindow;      	//显示棋牌界面
		/// <summary>
		/// Found as "playerstand", the local seat's counterpart to the rightstand, topstand and
		/// leftstand objects below.
		/// </summary>
		public static GameObject SelftCard;
		public static GameObject RightCard;				//右家麻将
		public static GameObject OtherSideCard;			//对家麻将
		public static GameObject LeftCard;				//左家麻将

		/// <summary>
		/// These eight action buttons are found by numbered names in Awake, for example peng as
		/// Button_33 and hu as Button_88. Start hides all eight.
		/// </summary>
		public static GameObject peng;					//碰
		public static GameObject gangm;					//暗杠
		public static GameObject ganga;					//明杠
		public static GameObject gangz;					//补杠
		public static GameObject ting;					//听
		public static GameObject qi;					//取
		public static GameObject hu;					//胡
		public static GameObject jygang;				//加杠

		public static GameObject rechargeWindow;		//充值界面

		public static GameObject robot;					//机器人标识
		public static GameObject one;					//开局动画
		public static GameObject two;					//开局动画
		public static GameObject three;					//开局动画
		public static GameObject four;					//开局动画

		public static GameObject leftuser;				//左边玩家头像窗体
		public static GameObject rightuser;				//右边玩家头像窗体
		public static GameObject playeruser;			//己方玩家头像窗体     
		public static GameObject topuser;				//顶部玩家头像窗体

		/// <summary>
		/// The UISprite fields are hidden with enabled = false rather than SetActive, so only the
		/// sprite stops drawing while its GameObject and children stay active.
		/// </summary>
		public static UISprite Lchu;
		public static GameObject Lchubg;
		public static UISprite Rchu;
		public static GameObject Rchubg;
		public static UISprite Pchu;
		public static GameObject Pchubg;
		public static UISprite Tchu;
		public static GameObject Tchubg;
		public static GameObject bgbutton;
		public static UISprite Lpeng;			//碰杠听
		public static UISprite Rpeng;			//碰杠听
		public static UISprite Ppeng;			//碰杠听
		public static UISprite Tpeng;			//碰杠听
		public static UISprite cfji;				//积分倍率
		public static GameObject pengMJ;
		public static GameObject gangMJ;
		public static GameObject mendMJ;
		public static GameObject paoMJ;
		public static GameObject padMJ;

		/// <summary>
		/// Panelfanji is deactivated in Start, but its fanji and fanjilab sprites are not touched.
		/// </summary>
		public static GameObject Panelfanji;		//可圈 倍率
		public static UISprite fanji;				//可圈 倍率
		public static UISprite fanjilab;			//可圈 倍率

		public static GameObject Baoting;

		public static GameObject startButtor;		//开始按钮
		public static GameObject jdouzi;			//骰子
		public static UISprite Ljiaopai;			//叫牌
		public static UISprite Rjiaopai;			//叫牌
		public static UISprite Pjiaopai;			//叫牌
		public static UISprite Tjiaopai;			//叫牌
		
		public static GameObject time;				//时间
		public static GameObject zhuang;			//庄

		public static GameObject Biaoq;				//表情和常用语
		public static GameObject biaoqing;
		public static GameObject Changyy;
		public static GameObject leftBiaoq;			//对应位置表情动画窗体
		public static GameObject rightBiaoq;			//对应位置表情动画窗体
		public static GameObject topBiaoq;			//对应位置表情动画窗体
		public static GameObject playerBiaoq;		//对应位置表情动画窗体
		public static AudioSource bgmusic;
		public static AudioSource Audio;
		
		public static GameObject leftDuih;			//对应位置对话动画窗体
		public static GameObject rightDuih;			//对应位置对话动画窗体
		public static GameObject topDuih;			//对应位置对话动画窗体
		public static GameObject playerDuih;		//对应位置对话动画窗体
		public static GameObject Tooltip;		//提问
		public static GameObject EscTooltip;		//提问
		public static UIPanel bqpanel;		//表情控件
		public static UIPanel dhpanel;		//动画控件
		

		public static GameObject playerMoCard;
		public static GameObject Caozuo;			//设置和解散
		public static GameObject SetWindows;		//设置
		public static UISlider sound;			//音效
		public static UISlider music;		//音乐
		public static UISprite playericon;
		public static UISprite lefticon;
		public static UISprite topicon;
		public static UISprite righticon;

		public static GameObject user1;
		public static GameObject user2;
		public static GameObject user3;
		public static GameObject user4;
		public static GameObject Button_mall;
		public static GameObject shenpai;
		public static GameObject djs;
		public static GameObject fangxiang;
		public static UILabel painumber;
		public static GameObject overButton;
		public static GameObject leftbaoting;
		public static GameObject rightbaoting;
		public static GameObject topbaoting;
		public static GameObject playerbaoting;
		public static GameObject dengdai;
		public static GameObject UserXinx;
		public static GameObject liwu;
		public static UILabel Ry;
		public static UILabel zhanji;
		public static UISprite Zuoqi;
		public static GameObject LiwuPanel;
		public static GameObject Yaoyu;
		public static GameObject shi;
		public static GameObject fou;
		public static GameObject Texts;
		public static GameObject huangg;
		public static GameObject diaoxian;
		public static GameObject renji;

		// 棋牌
		public static GameObject outCard;				//打出的牌

		public static GameObject jipai;				//记牌器
		public static UISprite jipaiSprite;				//记牌精灵容器

		public static GameObject enterInfo;			// 回合信息
		public static UISprite pchongji;				//冲击锁
		public static UISprite lchongji;
		public static UISprite rchongji;
		public static UISprite tchongji;
		public static UILabel tableNum;				//3/4桌
		public static UILabel operateInfo;			//操作信息

		public static GameObject scoreWindow;		//积分窗口

		public static GameObject scoreInfo;			//积分详情

		public static GameObject warmObj;			//温馨提示

		public static UILabel HallDe;				//弹窗大厅 详情
		public static UILabel HallName;				//弹窗大厅 名称

		public static GameObject SMS;				//短信验证码
		public static UILabel signInfo;				//banner广告大字
		public static GameObject yes;				//退出弹窗是 是
		public static GameObject no;					//退出弹窗是 不是

		public static GameObject Button_carmer;	//摄像开关
		
		/// <summary>
		/// GameObject.Find only returns active objects. All lookups must run here, before Start
		/// deactivates the objects, because a later Find for a hidden object returns null. If a
		/// looked-up object is missing, each chained GetComponent call throws a
		/// NullReferenceException and the rest of Awake is skipped, which leaves every later field
		/// null.
		/// </summary>
		private void Awake(){

			renji = GameObject.Find("Renji");
			diaoxian = GameObject.Find("DiaoX");
			huangg = GameObject.Find("Huangguan");
			Texts = GameObject.Find("Text");
			// A path is used because EscTooltip also has children named shi and fou (see yes and
			// no below). A bare Find("shi") could return either one.
			shi = GameObject.Find ("Yaoyu/shi");
			fou = GameObject.Find ("Yaoyu/fou");
			Yaoyu = GameObject.Find ("Yaoyu");
			LiwuPanel = GameObject.Find ("LiwuPanel");
			UserXinx = GameObject.Find ("UserXinx");
			liwu = GameObject.Find ("Liwu");
			// The UILabel is read from the object named "rongyu"; the field name differs from the
			// object name.
			Ry = GameObject.Find ("rongyu").GetComponent<UILabel> ();
			zhanji = GameObject.Find ("Zhanji").GetComponent<UILabel> ();
			Zuoqi = GameObject.Find ("Zuoqi").GetComponent<UISprite>();
			dengdai = GameObject.Find ("Dengdai");

			// These five HuPaiLX children are all deactivated in Start.
			padMJ = GameObject.Find ("HuPaiLX/pad");
			pengMJ = GameObject.Find ("HuPaiLX/peng");
			gangMJ = GameObject.Find ("HuPaiLX/gang");
			mendMJ = GameObject.Find ("HuPaiLX/mend");
			paoMJ = GameObject.Find ("HuPaiLX/pao");

			// Each UserBaoting child is looked up by its seat path. The names left, right, top and
			// player repeat under SendYuy and SendBiaoq, so the parent part of the path picks the
			// correct one.
			leftbaoting = GameObject.Find ("UserBaoting/left");
			rightbaoting = GameObject.Find ("UserBaoting/right");
			topbaoting = GameObject.Find ("UserBaoting/top");
			playerbaoting = GameObject.Find ("UserBaoting/player");

			overButton = GameObject.Find ("OverButton");


			fangxiang = GameObject.Find("fangxiang");
			painumber = GameObject.Find ("painumber").GetComponent<UILabel>();



			djs = GameObject.Find ("Daojs");
			shenpai = GameObject.Find ("ShenPai");
			Button_mall = GameObject.Find ("Button_mall");


			user1 = GameObject.Find ("user1");
			user2 = GameObject.Find ("user2");
			user3 = GameObject.Find ("user3");
			user4 = GameObject.Find ("user4");



			// Each seat's avatar object has a child named icon. The path ties each sprite to its
			// seat, and the chongji sprites further down are found the same way.
			playericon = GameObject.Find("playeruser/icon").GetComponent<UISprite>();
			lefticon = GameObject.Find("leftuser/icon").GetComponent<UISprite>();
			topicon = GameObject.Find("topuser/icon").GetComponent<UISprite>();
			righticon = GameObject.Find("rightuser/icon").GetComponent<UISprite>();

			// The music slider is Slider1 and the sound slider is Slider2. Swapping these lines
			// swaps which volume each slider controls.
			music = GameObject.Find ("Slider1").GetComponent<UISlider> ();
			sound = GameObject.Find ("Slider2").GetComponent<UISlider> ();
			SetWindows = GameObject.Find ("Set");
			Caozuo = GameObject.Find ("Caozuo");
			playerMoCard = GameObject.Find ("player1");
			// dhpanel and bqpanel read the UIPanel from objects named Changyy and Biaoqing. The
			// Changyy and biaoqing fields are assigned below from different objects, CGrid and
			// BGrid.
			dhpanel = GameObject.Find ("Changyy").GetComponent<UIPanel>();
			bqpanel = GameObject.Find ("Biaoqing").GetComponent<UIPanel>();
			// yes and no are found only through this parent, so EscTooltip must be active in the
			// scene until these three lookups finish.
			EscTooltip = GameObject.Find ("EscTooltip");	//问是否退出
			yes = GameObject.Find ("EscTooltip/shi");	//问是否退出
			no = GameObject.Find ("EscTooltip/fou");	//问是否退出
			
			leftDuih = GameObject.Find ("SendYuy/left");
			rightDuih = GameObject.Find ("SendYuy/right");
			topDuih = GameObject.Find ("SendYuy/top");
			playerDuih = GameObject.Find ("SendYuy/player");

			// Both AudioSources are only cached here. Start does not stop or mute them.
			Audio = GameObject.Find ("Audio").GetComponent<AudioSource> ();
			bgmusic = GameObject.Find ("bg").GetComponent<AudioSource> ();
			

			leftBiaoq = GameObject.Find ("SendBiaoq/left");
			rightBiaoq = GameObject.Find ("SendBiaoq/right");

			topBiaoq = GameObject.Find ("SendBiaoq/top");

			playerBiaoq = GameObject.Find ("SendBiaoq/player");

			Changyy = GameObject.Find ("CGrid");
			biaoqing = GameObject.Find ("BGrid");
			Biaoq = GameObject.Find ("Biaoq");
			zhuang = GameObject.Find ("Zhuang");
			
			time = GameObject.Find ("Time");
			
			// Object names differ from field names here: playerJ feeds Pjiaopai, topJ feeds
			// Tjiaopai, and so on. Start disables all four sprites.
			Pjiaopai = GameObject.Find ("playerJ").GetComponent<UISprite>();
			Tjiaopai = GameObject.Find ("topJ").GetComponent<UISprite>();
			Ljiaopai = GameObject.Find ("leftJ").GetComponent<UISprite>();
			Rjiaopai = GameObject.Find ("rightJ").GetComponent<UISprite>();
			
			// The object "UserJadouz" holds the four children that Start moves to fixed local
			// positions.
			jdouzi = GameObject.Find ("UserJadouz");
			
			startButtor = GameObject.Find ("Button_start"); 
			
			Baoting = GameObject.Find("Baoting");
			
			
			Panelfanji = GameObject.Find ("Fanji");
			fanji = GameObject.Find("fanjimj").GetComponent<UISprite> ();
			fanjilab = GameObject.Find("fanjilab").GetComponent<UISprite> ();
			cfji = GameObject.Find("cfji").GetComponent<UISprite> ();
			
			bgbutton = GameObject.Find("bgbutton");
			
			Lchu = GameObject.Find("Lchu").GetComponent<UISprite>();
			Lchubg = GameObject.Find ("Lchubg");
			Rchu = GameObject.Find("Rchu").GetComponent<UISprite>();
			Rchubg = GameObject.Find ("Rchubg");
			Pchu = GameObject.Find("Pchu").GetComponent<UISprite>();
			Pchubg = GameObject.Find ("Pchubg");
			Tchu = GameObject.Find("Tchu").GetComponent<UISprite>();
			Tchubg = GameObject.Find ("Tchubg");
			
			Lpeng = GameObject.Find("Lpeng").GetComponent<UISprite>();
			Rpeng = GameObject.Find("Rpeng").GetComponent<UISprite>();
			Ppeng = GameObject.Find("Ppeng").GetComponent<UISprite>();
			Tpeng = GameObject.Find("Tpeng").GetComponent<UISprite>();
			
			leftuser = GameObject.Find("leftuser");
			rightuser = GameObject.Find("rightuser");
			playeruser = GameObject.Find("playeruser");
			topuser = GameObject.Find("topuser");

			robot = GameObject.Find("Robot");
			rechargeWindow = GameObject.Find("RechargeWindow");

			RightCard = GameObject.Find("rightstand");
			OtherSideCard = GameObject.Find("topstand");
			LeftCard = GameObject.Find("leftstand");

			// MahjongWindow comes from the object "Majiang", and SelftCard from "playerstand".
			Panel_Result = GameObject.Find("Panel_Result");
			MovingWindow = GameObject.Find("MovingWindow");
			MahjongWindow = GameObject.Find("Majiang");
			SelftCard = GameObject.Find("playerstand");
			
			// The button numbers do not follow the field order: jygang is Button_54, and qi (89)
			// comes after hu (88).
			peng = GameObject.Find ("Button_33");
			gangm = GameObject.Find ("Button_44");
			ganga = GameObject.Find ("Button_55");
			gangz = GameObject.Find ("Button_66");
			ting = GameObject.Find ("Button_77");
			qi = GameObject.Find ("Button_89");
			hu = GameObject.Find ("Button_88");
			jygang = GameObject.Find ("Button_54");


			// one through four are only looked up. Start leaves them in their scene state, as it
			// does startButtor, time, fangxiang, painumber, djs and Caozuo.
			one = GameObject.Find ("one");
			two = GameObject.Find ("two");
			three = GameObject.Find ("three");
			four = GameObject.Find ("four");

			// 棋牌

			outCard = GameObject.Find ("OutCard");

			jipai = GameObject.Find ("JiPai");
			jipaiSprite = GameObject.Find ("jipaiSprite").GetComponent<UISprite>();

			enterInfo = GameObject.Find ("EnterInfo");

			// The chongji sprites are found under each seat's avatar object by path, like the
			// icons, and are disabled in Start.
			pchongji = GameObject.Find("playeruser/chongji").GetComponent<UISprite>();
			lchongji = GameObject.Find("leftuser/chongji").GetComponent<UISprite>();
			rchongji = GameObject.Find("rightuser/chongji").GetComponent<UISprite>();
			tchongji = GameObject.Find("topuser/chongji").GetComponent<UISprite>();

			tableNum = GameObject.Find("TableNum").GetComponent<UILabel>();
			operateInfo = GameObject.Find("OperateInfo").GetComponent<UILabel>();

			scoreWindow = GameObject.Find("ScoreWindow");

			scoreInfo = GameObject.Find("scoreInfo");

			warmObj = GameObject.Find("warmObj");

			HallDe = GameObject.Find ("HallDe").GetComponent<UILabel>();
			HallName = GameObject.Find ("HallName").GetComponent<UILabel>();

			SMS = GameObject.Find ("SMS");

			// signInfo keeps its GameObject active. Start only turns off its label rendering.
			signInfo = GameObject.Find ("SignInfo").GetComponent<UILabel> ();

			Button_carmer = GameObject.Find ("Button_carmer");

		}


		// Use this for initialization
		private void Start () {
			// Start relies on every field already being assigned by Awake. One missing object
			// throws here and leaves every later object in its scene state.
			Texts.GetComponent<TweenPosition> ().enabled = false;

			// The Yaoyu parent is deactivated, which also hides its shi and fou children found in
			// Awake.
			Yaoyu.SetActive (false);

			dengdai.SetActive (false);

			padMJ.SetActive (false);
			pengMJ.SetActive (false);
			gangMJ.SetActive (false);
			mendMJ.SetActive (false);
			paoMJ.SetActive (false);

			overButton.SetActive (false);
			shenpai.SetActive (false);

			SetWindows.SetActive (false);
			
			EscTooltip.SetActive (false);
			
			leftDuih.SetActive(false);
			rightDuih.SetActive(false);
			topDuih.SetActive(false);
			playerDuih.SetActive(false);
			
			leftBiaoq.SetActive (false);
			rightBiaoq.SetActive (false);
			topBiaoq.SetActive (false);
			playerBiaoq.SetActive (false);
			

			Changyy.SetActive (false);
			biaoqing.SetActive (false);
			Biaoq.SetActive (false);

			bgbutton.SetActive (false);
			
			// The seat avatars stay active while their tweens are stopped. They keep their scene
			// positions until other code enables each TweenPosition.
			leftuser.GetComponent<TweenPosition>().enabled = false;
			rightuser.GetComponent<TweenPosition>().enabled = false;
			playeruser.GetComponent<TweenPosition>().enabled = false;
			topuser.GetComponent<TweenPosition>().enabled = false;
			
			robot.SetActive (false);
			rechargeWindow.SetActive (false);
			
			peng.SetActive (false);
			gangm.SetActive (false);
			ganga.SetActive (false);
			gangz.SetActive (false);
			ting.SetActive (false);
			qi.SetActive (false);
			hu.SetActive (false);
			jygang.SetActive (false);
			
			Panel_Result.SetActive (false);
			MovingWindow.SetActive (false);
			
			// The four hand stands and the Majiang window all start hidden.
			SelftCard.SetActive (false);
			MahjongWindow.SetActive (false);
			RightCard.SetActive (false);
			OtherSideCard.SetActive (false);
			LeftCard.SetActive (false);
			
			// Only the UISprite components are disabled here. The matching Lchubg, Pchubg, Rchubg
			// and Tchubg background objects are deactivated further down.
			Pchu.enabled = false;
			Tchu.enabled = false;
			Lchu.enabled = false;
			Rchu.enabled = false;
			
			Ppeng.enabled = false;
			Tpeng.enabled = false;
			Lpeng.enabled = false;
			Rpeng.enabled = false;
			
			cfji.enabled = false;
			Panelfanji.SetActive (false);
			
			
			Baoting.SetActive (false);
			
			
			
			// The tween is stopped before the dice children are repositioned, so it cannot move
			// the parent while the children are set.
			jdouzi.GetComponent<TweenPosition>().enabled = false;
			// The children are addressed by sibling index in the order 0, 3, 1, 2. Reordering the
			// children in the hierarchy changes which one gets each position, and fewer than four
			// children makes GetChild throw. Each position is written as a local offset from the
			// parent before the parent is hidden.
			jdouzi.transform.GetChild (0).localPosition = new Vector3 (-259.687f,-6.0689f,0.0f);
			jdouzi.transform.GetChild (3).localPosition = new Vector3 (0.0f,-198.393f,0.0f);
			jdouzi.transform.GetChild (1).localPosition = new Vector3 (260.1079f,-7.9783f,0.0f);
			jdouzi.transform.GetChild (2).localPosition = new Vector3 (0.0f,128.7086f,0.0f);
			// The object is deactivated only after its children are placed, so it starts from
			// these positions the next time it is shown.
			jdouzi.SetActive (false);
			
			leftbaoting.SetActive (false);
			rightbaoting.SetActive (false);
			topbaoting.SetActive (false);
			playerbaoting.SetActive (false);
			
			Ljiaopai.enabled = false;
			Pjiaopai.enabled = false;
			Rjiaopai.enabled = false;
			Tjiaopai.enabled = false;
			
			// Only the avatar sprites are disabled. The four seat objects themselves stay active.
			playericon.enabled = false;
			lefticon.enabled = false;
			righticon.enabled = false;
			topicon.enabled = false;
			
			user1.SetActive (false);
			user2.SetActive (false);
			user3.SetActive (false);
			user4.SetActive (false);
			
			// The tween is disabled before deactivation so that it does not run as soon as the
			// object is activated again.
			zhuang.GetComponent<TweenPosition>().enabled = false;
			zhuang.SetActive (false);
			
			Button_mall.SetActive (false);

			LiwuPanel.SetActive (false);

			UserXinx.SetActive (false);

			Tchubg.SetActive (false);
			Pchubg.SetActive (false);
			Lchubg.SetActive (false);
			Rchubg.SetActive (false);

			diaoxian.SetActive (false);

			// "Renji" is found by that exact name in Awake, and it starts hidden like the other
			// status markers.
			renji.SetActive (false);

			// 棋牌

			enterInfo.SetActive (false);

			outCard.SetActive (false);

			jipai.SetActive (false);
			pchongji.enabled = false;
			lchongji.enabled = false;
			rchongji.enabled = false;
			tchongji.enabled = false;

			tableNum.enabled = false;
			operateInfo.enabled = false;

			// scoreInfo and warmObj are found in Awake but not hidden here. Only scoreWindow is
			// deactivated.
			scoreWindow.SetActive (false);

			SMS.SetActive (false);// 验证按钮
			signInfo.enabled = false;// banner广告
			Button_carmer.SetActive (false);// 摄像接口
		}
		
	}
	
}
