/*
 * Sets up the match-activity page: it scales Panel4's clip area to the screen and routes its three
 * buttons to other scenes.
 */
using UnityEngine;
namespace Lantatix.Sc0043
{
    public class HuoDong2 : MonoBehaviour
    {
        private UIPanel pl4;
        #region Unity method
        void Awake()
        {
            pl4 = GameObject.Find("Panel4").GetComponent<UIPanel>();
            // The reference size here is 662x422. For example, on a 1324x844 screen both factors
            // are 2.
            float wx = Screen.width / 662f;
            float hy = Screen.height / 422f;
            pl4.clipRange = new Vector4(160000 * wx, -12000 * hy, 150000 * wx, 150000 * hy);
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
		void Guize(){
			Application.LoadLevel("Sc0093");
        }
		void Bisaijl(){
			Application.LoadLevel("Sc0094");
        }
        #endregion
        #region private method
        #endregion
    }
}
