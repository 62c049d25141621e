/*
 * On click, records a dialogue choice in shared SceneSet state and hides three windows, if sending
 * is allowed.
 */
using System;
using UnityEngine;

namespace Lantatix.Sc0005
{
    public class ItemButtonDh : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {


        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnClick()
        {

            // The five-second cooldown is measured from BiaoQDuihua.sentSound, which this method
            // resets at its end and which the emoticon button also uses.
            if (BiaoQDuihua.isbuttondh && (Time.timeSinceLevelLoad - BiaoQDuihua.sentSound >= 5))
            {
                SceneSet.myActId++;

                SceneSet.otherType = 2;
                // The object's name must be "duih" plus an integer, so "duih3" gives 3; any other
                // suffix makes Int32.Parse throw.
                SceneSet.otherAct = Int32.Parse(gameObject.name.Replace("duih", string.Empty));
                Debuger.Log("xxxxxxxxxxxxxxxx" + Int32.Parse(gameObject.name.Replace("duih", string.Empty)) + "---" + SceneSet.myActId.ToString());

                BiaoQDuihua.isbuttondh = false;

                WindowShows.Changyy.SetActive(false);
                WindowShows.Biaoq.SetActive(false);
                WindowShows.Caozuo.SetActive(false);

                SceneSet.count = 0;
                BiaoQDuihua.sentSound = Time.timeSinceLevelLoad;
            }
        }
    }

}
