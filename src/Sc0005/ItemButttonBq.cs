/*
 * On click, records an emoticon choice as type 3 in shared SceneSet state and hides three windows,
 * if sending is allowed.
 */
using System;
using UnityEngine;

namespace Lantatix.Sc0005
{
    public class ItemButttonBq : MonoBehaviour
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
            if (BiaoQDuihua.isbuttonbq && (Time.timeSinceLevelLoad - BiaoQDuihua.sentSound >= 5))
            {

                SceneSet.myActId++;

                SceneSet.otherType = 3;
                // The object's name must be "imag" plus an integer, so "imag12" gives 12; any
                // other suffix makes Int32.Parse throw.
                SceneSet.otherAct = Int32.Parse(gameObject.name.Replace("imag", string.Empty));
                Debuger.Log("xxxxxxxxxxxxxxxx" + Int32.Parse(gameObject.name.Replace("imag", string.Empty)));

                // Clearing the flag blocks further emoticon sends until other code sets it again.
                BiaoQDuihua.isbuttonbq = false;

                WindowShows.biaoqing.SetActive(false);
                WindowShows.Biaoq.SetActive(false);
                WindowShows.Caozuo.SetActive(false);

                SceneSet.count = 0;
                BiaoQDuihua.sentSound = Time.timeSinceLevelLoad;
            }
        }
    }

}
