/*
 * Holds an int duihID and a string duihName as public fields.
 */
namespace Lantatix.Model { 
    public class Duihua{
        public int duihID;
        public string  duihName;
        /// <summary>
        /// The empty constructor leaves duihID at 0 and duihName null.
        /// </summary>
        public Duihua(){}
        public Duihua(int duihID,string duihName)
        {
            this.duihID = duihID;
            this.duihName = duihName;
        }

    }
}
