/*
 * Holds a player's level and win, loss and draw counts, all starting at 0.
 */
namespace Lantatix.Model
{
    public class PlayerInfo
    {
        public PlayerInfo()
        { }

        public int level { get; set; }

        public int win { get; set; }

        public int loss { get; set; }

        public int draw { get; set; }
    }
}
