using System.Collections;

namespace Lantatix.Sc0005
{
    /// <summary>
    /// 托管出牌规则. Works on the concealed tiles only (ids 11-19, 21-29, 31-39, melds left out),
    /// so a hand may hold 3n+1 or 3n+2 tiles. A win is sets (three alike, or three in a row in one
    /// suit) and one pair, or seven pairs (four alike counting as two). The list is not changed.
    /// </summary>
    public class AutoOutCard
    {
        public AutoOutCard()
        {
        }

        /// <summary>
        /// 叫牌: the tile to discard so that the hand left is ready, the one that leaves the most
        /// winning tiles; -1 when no discard makes the hand ready.
        /// </summary>
        public static int jiaoPai(ArrayList stand)
        {
            int[] num = counts(stand);
            int cardId = -1;
            int most = 0;
            for (int id = 11; id <= 39; id++)
            {
                if (num[id] == 0)
                {
                    continue;
                }
                num[id]--;
                int waits = tingNum(num);
                num[id]++;
                if (waits > most)
                {
                    most = waits;
                    cardId = id;
                }
            }
            return cardId;
        }

        /// <summary>
        /// 出牌: the tile the hand needs least. A pair or more counts most, then a neighbour in the
        /// suit (next to it more than one apart); a lone tile counts nothing. On a tie the tile
        /// nearer the end of its suit goes first. -1 only for an empty hand.
        /// </summary>
        public static int outCard(ArrayList stand)
        {
            int[] num = counts(stand);
            int cardId = -1;
            int least = int.MaxValue;
            for (int id = 11; id <= 39; id++)
            {
                if (num[id] == 0)
                {
                    continue;
                }
                int use = 0;
                if (num[id] >= 2)
                {
                    use += 4 * (num[id] - 1);
                }
                use += 2 * (near(num, id, -1) + near(num, id, 1));
                use += near(num, id, -2) + near(num, id, 2);
                // 1 and 9 have fewer ways to a set than the middle tiles.
                use = use * 10 + 5 - System.Math.Abs(id % 10 - 5);
                if (use < least)
                {
                    least = use;
                    cardId = id;
                }
            }
            return cardId;
        }

        /// <summary>
        /// 是否叫牌: whether one more tile would make the hand a win.
        /// </summary>
        public static bool isJiaoPai(ArrayList stand)
        {
            return tingNum(counts(stand)) > 0;
        }

        /// <summary>
        /// How many different tiles would make the hand a win; a tile the hand holds all four of
        /// cannot come.
        /// </summary>
        private static int tingNum(int[] num)
        {
            int waits = 0;
            for (int id = 11; id <= 39; id++)
            {
                if (id % 10 == 0 || num[id] >= 4)
                {
                    continue;
                }
                num[id]++;
                if (isHu(num))
                {
                    waits++;
                }
                num[id]--;
            }
            return waits;
        }

        /// <summary>
        /// 胡牌: seven pairs with all fourteen tiles concealed, or sets and one pair.
        /// </summary>
        private static bool isHu(int[] num)
        {
            int total = 0;
            int pairs = 0;
            for (int id = 11; id <= 39; id++)
            {
                total += num[id];
                pairs += num[id] / 2;
            }
            if (total % 3 != 2)
            {
                return false;
            }
            if (total == 14 && pairs == 7)
            {
                return true;
            }
            for (int id = 11; id <= 39; id++)
            {
                if (num[id] >= 2)
                {
                    num[id] -= 2;
                    bool sets = isSets(num);
                    num[id] += 2;
                    if (sets)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the tiles split wholly into sets; the lowest tile left must start one.
        /// </summary>
        private static bool isSets(int[] num)
        {
            int id = 11;
            while (id <= 39 && num[id] == 0)
            {
                id++;
            }
            if (id > 39)
            {
                return true;
            }
            if (num[id] >= 3)
            {
                num[id] -= 3;
                bool sets = isSets(num);
                num[id] += 3;
                if (sets)
                {
                    return true;
                }
            }
            if (id % 10 <= 7 && num[id + 1] > 0 && num[id + 2] > 0)
            {
                num[id]--;
                num[id + 1]--;
                num[id + 2]--;
                bool sets = isSets(num);
                num[id]++;
                num[id + 1]++;
                num[id + 2]++;
                return sets;
            }
            return false;
        }

        /// <summary>
        /// How many of the tile d away the hand holds, counting only the same suit.
        /// </summary>
        private static int near(int[] num, int id, int d)
        {
            return (id + d) / 10 == id / 10 ? num[id + d] : 0;
        }

        /// <summary>
        /// Tiles of the hand counted by id, with room for two ids either side of each suit.
        /// </summary>
        private static int[] counts(ArrayList stand)
        {
            int[] num = new int[42];
            for (int i = 0; i < stand.Count; i++)
            {
                num[(int)stand[i]]++;
            }
            return num;
        }
    }
}
