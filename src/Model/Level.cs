/*
 * Describes one level with an id, a name and a score range from minScore to maxScore.
 */
namespace Lantatix.Model
{
    /// <summary>
    /// 文武等级模型
    /// </summary>
    public class Level
    {
        public Level() { }

        /// <summary>
        /// Nothing checks that minScore is at most maxScore or says whether the bounds are
        /// inclusive; the code that reads them decides.
        /// </summary>
        public Level(int _id, string _name, int _minScore, int _maxScore)
        {
            id = _id;
            name = _name;
            minScore = _minScore;
            maxScore = _maxScore;
        }
        public int id { get; set; }
        public string name { get; set; }
        public int minScore { get; set; }
        public int maxScore{get;set;}
    }
}
