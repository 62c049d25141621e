/*
 * Plain data classes with settable properties and no logic. Any field a constructor does not take
 * keeps its default, 0 for ints and null for strings.
 */
namespace Lantatix.Model{
	public class Rank
	{
		public Rank ()
		{
		}

		public Rank( int roleId, string nickname,int  level, int score, int zhuoj){
			this.roleId = roleId;
			this.nickname = nickname;
			this.level = level;
			this.score = score;
			this.zhuoj = zhuoj;
		}

		/// <summary>
		/// Same as the five-argument form, but zhuoj stays 0.
		/// </summary>
		public Rank( int roleId, string nickname,int  level, int score){
			this.roleId = roleId;
			this.nickname = nickname;
			this.level = level;
			this.score = score;
		}
		public int roleId { get; set; }
		public string nickname { get; set; }
		public int level { get; set; }
		public int score { get; set; }
		public int zhuoj { get; set; }
	}

	public class YaoqRank{
		public YaoqRank ()
		{
		}

		public string nickname { get; set; }
		public int cnt { get; set; }
	}

	public class TaskAid{
		public TaskAid ()
		{
		}

		/// <summary>
		/// Sets only id and status, so name and desc stay null and the numeric fields stay 0.
		/// </summary>
		public TaskAid( int id, int status){
			this.id = id;
			this.status = status;
		}

		/// <summary>
		/// status is not set here and stays 0 until assigned.
		/// </summary>
		public TaskAid( int id, string name, string desc, int jiFen, int goldCnt, int sTitleId){
			this.id = id;
			this.name = name;
			this.desc = desc;
			this.jiFen = jiFen;
			this.goldCnt = goldCnt;
			this.sTitleId = sTitleId;
		}

		/// <summary>
		/// Same as the six-argument form, plus zeg stored in zheergen.
		/// </summary>
		public TaskAid( int id, string name, string desc, int jiFen, int goldCnt, int sTitleId,string zeg){
			this.id = id;
			this.name = name;
			this.desc = desc;
			this.jiFen = jiFen;
			this.goldCnt = goldCnt;
			this.sTitleId = sTitleId;
			this.zheergen = zeg;
		}

		public int id { get; set; }
		public string name { get; set; }
		public string desc { get; set; }
		public int jiFen { get; set; }
		public int goldCnt { get; set; }
		public int sTitleId { get; set; }
		public int status { get; set; }
		public string zheergen { get; set; }
	}

	public class YaoQing{
		public YaoQing ()
		{
		}

		public string inviteeNick { get; set; }
		public int status { get; set; }
	}
}
