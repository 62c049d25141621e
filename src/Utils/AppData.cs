/*
 * Keeps session, player and settings values in static fields that scripts in any scene read and
 * write. The values survive Application.LoadLevel and reset only when the process starts again.
 */
using System.Net.Sockets;
using System.Security.Cryptography;
using UnityEngine;
using Lantatix.Model;

namespace Lantatix.Utils
{
	public class AppData
	{
		public static string sid = string.Empty;
		public static string username = string.Empty;
		public static string password = string.Empty;
		public static string nickname = string.Empty;
		public static AppUser player;
		public static int roleId = 1;
		public static int multiple = 100;
		/// <summary>
		/// Recharge returns to this scene on back or Escape, and it checks whether the scene is
		/// "Sc0008".
		/// </summary>
		public static string sceneName = string.Empty;
		public static bool signTip = true;

		//vip信息提示框标题
		public static bool isDailog = false;

		/// ///玩家
		//玩家vip等级
		public static int vip = 0;
		//玩家ID
		public static int playerId = 0;
		//银币
		public static int beans = 0;
		//金币
		public static int douNum = 0;
		//玩家分数
		public static int score = 0;
		public static int level = 0;

		//私人订制
		//背景音乐大小
		public static float sliderMusic = 0f;
		//电视音频大小
		public static float sliderSound = 0f;
		
		//玩家引导提示状态
		public static bool isGuide = false;
		//玩家分享码
		public static int step = 0;
		//每日一赛规则
		public static string matchRule = string.Empty;
		//每日一赛可领取奖励
		public static string matchReward = string.Empty;
		//是否已经参加了每日一赛
		public static bool matchSing = false;
		//签到积分
		public static int signScore = 0;

		//注册类别
		public static int registType = 0;
	}
}
