/*
 * Lets the player pick a tile from the hand by tapping it, which lifts it to local y 20 and drops
 * the previously raised tile back to 0, then plays the chosen tile. Every tile runs OnClick, but
 * they all share the static selection fields. When SceneSet.mj.nextActor is 1 and ischu is set, a
 * raise also shows WindowShows.outCard. Otherwise tiles move without the button. Severs takes the
 * tile to play, removes its value from PlayerCard.stand, writes the play into SceneSet and clears
 * the selection.
 */
using Pomelo.DotNetClient;
using UnityEngine;

namespace Lantatix.Sc0005
{
    public class CardClick : MonoBehaviour
    {
        PomeloClient pclient;
        /// <summary>
        /// 0 means the tapped tile is up and 1 means it was tapped back down. For example, tapping
        /// A raises it (0), tapping A again lowers it (1), and a third tap raises it again (0).
        /// </summary>
        public static int count;
        /// <summary>
        /// 获取要操作的牌名
        /// </summary>
        public static string goname;
        /// <summary>
        /// 查询是否可出牌
        /// </summary>
        public static bool ischu;
        /// <summary>
        /// Null at load and after Severs, in which case the next tap only raises its own tile.
        /// </summary>
        public static GameObject raisedCard;
        public static GameObject tappedCard;
        /// <summary>
        /// The fields are static, so each tile's Start resets the same shared values.
        /// </summary>
        private void Start()
        {
            count = 0;
            ischu = false;
        }
        void OnClick()
        {
            // tappedCard records the last tile tapped, whether or not a play is currently allowed.
            tappedCard = this.gameObject;
            Debuger.Log(goname + "goname");
            // Tile selection is shared through statics: goname is the last tapped tile's name,
            // raisedCard the currently raised tile, count the raise toggle for that tile.
            if (SceneSet.mj.nextActor == 1 && ischu)
            {
                // Here the same-tile test uses goname, which only this branch updates, while the
                // branch below compares with raisedCard's name.
                if (goname == gameObject.name)
                {
                    if (count == 0)
                    {
                        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0f, 0);
                        WindowShows.outCard.SetActive(false);
                        count = 1;
                    }
                    else
                    {
                        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 20f, 0);
                        WindowShows.outCard.SetActive(true);
                        count = 0;
                    }
                }
                else
                {
                    if (raisedCard != null)
                    {
                        // Tapping a different tile lowers the previous one first, so only one tile
                        // is raised at a time; a tile raised or lowered before play was allowed is
                        // raised now with the play button.
                        raisedCard.transform.localPosition = new Vector3(raisedCard.transform.localPosition.x, 0f, 0);
                        raisedCard = gameObject;
                        count = 0;
                        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 20f, 0);
                        WindowShows.outCard.SetActive(true);

                    }
                    else
                    {
                        count = 0;
                        raisedCard = gameObject;
                        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 20f, 0);
                        WindowShows.outCard.SetActive(true);
                    }
                }
                goname = gameObject.name;
            }
            else
            {
                // Without play allowed, the same moves happen, but outCard is left as it is and
                // goname is not changed.
                Debuger.Log("hhhhhhhhhhhhh" + count);
                if (raisedCard != null)
                {
                    if (raisedCard.name != gameObject.name)
                    {
                        raisedCard.transform.localPosition = new Vector3(raisedCard.transform.localPosition.x, 0f, 0);
                        raisedCard = gameObject;
                        count = 0;
                        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 20f, 0);
                    }
                    else
                    {
                        if (count == 0)
                        {
                            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0f, 0);
                            count = 1;

                        }
                        else
                        {
                            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 20f, 0);
                            count = 0;
                        }
                    }
                }
                else
                {
                    count = 0;
                    raisedCard = gameObject;
                    gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 20f, 0);
                }
            }
        }
        /// <summary>
        /// 发送打牌的序列
        /// </summary>
        public static void Severs(GameObject game)
        {
            PlayerCard.isZdTuog = false;
            Debuger.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            WindowShows.outCard.SetActive(false);
            game.transform.localPosition = new Vector3(game.transform.localPosition.x, 0f, 0);
            // The value comes from the child UISprite's name with every "P" removed, so "P23"
            // gives 23. A name that is not a whole number after that makes int.Parse throw a
            // FormatException, after the tile has already been lowered.
            string caName = game.GetComponentInChildren<UISprite>().spriteName;
            caName=caName.Replace("P", string.Empty);
            for (int i = 0; i < PlayerCard.stand.Count;i++)
            {
                Debuger.Log((int)PlayerCard.stand[i]+"yy");
                if ((int)PlayerCard.stand[i] == int.Parse(caName))
                {
                    Debuger.Log(PlayerCard.stand[i]);
                    // Only the first matching entry is removed, so a hand holding two copies keeps
                    // one, and stand is unchanged if none matches.
                    PlayerCard.stand.RemoveAt(i);
                    break;
                }
            }
            // The play is recorded as cardId set to the parsed value and action set to 2, with
            // actionLen reset to lastactionLen.
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = int.Parse(caName);
            SceneSet.action =2;
            // Once ischu is false, no tap shows the play button until ischu is set again.
            goname = string.Empty;
            raisedCard = null;
            ischu = false;

        }


    }
}
