/*
 * Plain data holder for an item with an id, name, count, doudou value and description. Each
 * constructor fills a different subset and leaves the rest at 0 or null.
 */
namespace Lantatix.Model{
	public class Prop
	{
		public Prop ()
		{
		}

		public Prop( int id, int propNum){
			this.id = id;
			this.propNum = propNum;
		}
        public Prop(int id,string propName)
        {
            this.id = id;
            this.propName = propName;
        }
		public Prop( int id, string name,int propNum){
			this.id = id;
			this.propName = name;
			this.propNum = propNum;
		}
		public Prop( int id, string propName,int propNum,int doudou){
			this.id = id;
			this.propName = propName;
			this.propNum = propNum;
			this.doudou = doudou;
		}
		/// <summary>
		/// Stores dvalue in doudou, while propNum stays 0.
		/// </summary>
		public Prop( int id, string name,string desc,int dvalue){
			this.id = id;
			this.propName = name;
			this.desc = desc;
			this.doudou = dvalue;
		}
		public int id { get; set; }
		public string propName { get; set; }
		public int propNum { get; set; }
        public int doudou { get; set; }
        public string desc { get; set; }
	}
}
