/*
 * Holds the handlers for a page with a button that loads scene Sc0009 and a rules button that only
 * writes a log line.
 */
using UnityEngine;
namespace Lantatix.Sc0043
{
    public class HuoDong4 : MonoBehaviour
    {
        #region Unity method
        void Awake()
        {

        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        #endregion
        #region public method
        void Bisai()
        {
            Application.LoadLevel("Sc0009");
        }
        void Guize()
        {
            // Only logs; no rules view is opened.
            Debuger.Log("Guize");
        }
        #endregion
        #region private method
        #endregion
    }
}
