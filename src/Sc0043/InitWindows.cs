/*
 * Finds the scene's shared panels, dialogs and labels once and publishes them as static fields,
 * which the other page components read and write. Awake collects the references and Start sets the
 * first visible state. Start shows either the invite page (content1) or the draw page (content4,
 * with Panel3), depending on MainPanel.isChouj, and hides every dialog.
 */
using UnityEngine;
using Lantatix.Sc0003;


namespace Lantatix.Sc0043
{
    public class InitWindows :MonoBehaviour
	{
		/// <summary>
		/// These statics hold whatever this scene's last Awake found. Every other component here
		/// assumes they were filled before their own handlers or Update run.
		/// </summary>
		public static GameObject	content1;
        public static GameObject content2;
        public static GameObject content3;
        public static GameObject content4;
        public static GameObject dialogWindow1;
        public static GameObject dialogWindow3;

        public static GameObject dialogWindow;
        public static GameObject yaoqing;
        public static UILabel tipMsg;
        public static UILabel tipMsg1;
        public static UILabel tipMsg3;
        public static UILabel yaoqingma;
        public static UILabel label1,label2,label3;
        public static bool iscj;
        public static UILabel one,two,three;
        public static UILabel yqname;
        public static UILabel winlose;
        public static UILabel cishu, cjdou;
        public static GameObject dialogWindow2;
        public static GameObject dialogWindow5;
        public static GameObject panel;
        public static GameObject panel4;
        public static TweenPosition tp;
		#region Unity method
		
		/// <summary>
		/// GameObject.Find returns only active objects, so every target must be active in the scene
		/// when Awake runs. Start then hides the ones that should not show.
		/// </summary>
		void Awake()
        {
            panel=GameObject.Find("Panel3");
            panel4=GameObject.Find("Panel4");
            // Tween on the match-ranking list. It is disabled in Start, and MenuButton.huodong2
            // re-enables it and sets its path.
            tp=GameObject.Find("HuafeiJL").GetComponent<TweenPosition>();

			content1=GameObject.Find("Content/Content1");
			content2=GameObject.Find("Content/Content2");
            content3 = GameObject.Find("Content/Content3");
            content4 = GameObject.Find("Content/Content4");
			dialogWindow=GameObject.Find("Dialog_window4");
            dialogWindow3 = GameObject.Find("Dialog_window3");
            dialogWindow1 = GameObject.Find("Dialog_window1");
			tipMsg=GameObject.Find("Dialog_window4/tipMsg").GetComponent<UILabel>();
            tipMsg1 = GameObject.Find("Dialog_window1/tipMsg").GetComponent<UILabel>();
            tipMsg3 = GameObject.Find("Dialog_window3/tipMsg").GetComponent<UILabel>();
			yaoqingma=GameObject.Find("Content1/Label2").GetComponent<UILabel>();
            label1 = GameObject.Find("jiangp/Label1").GetComponent<UILabel>();
            label2 = GameObject.Find("jiangp/Label2").GetComponent<UILabel>();
            label3 = GameObject.Find("jiangp/Label3").GetComponent<UILabel>();
            one = GameObject.Find("Content1/Label4").GetComponent<UILabel>();
            two = GameObject.Find("Content1/Label5").GetComponent<UILabel>();
            three = GameObject.Find("Content1/Label6").GetComponent<UILabel>();
            yaoqing = GameObject.Find("yaoq");
            yqname = GameObject.Find("items/yqname").GetComponent<UILabel>();
            winlose = GameObject.Find("tips").GetComponent<UILabel>();
            cishu = GameObject.Find("Cishu").GetComponent<UILabel>();
            cjdou = GameObject.Find("Content4/Label").GetComponent<UILabel>();
            dialogWindow2 = GameObject.Find("Dialog_window2");
            dialogWindow5 = GameObject.Find("Dialog_window5");
 
		}
		
		
		// Use this for initialization
		void Start() {
            // MainPanel.isChouj chooses the starting tab: the draw page with its clip Panel3, or
            // the invite page.
            if (MainPanel.isChouj)
            {
                content1.SetActive(false);
                content4.SetActive(true);
                panel.SetActive(true);
            }
            else
            {
                content1.SetActive(true);
                content4.SetActive(false);
                panel.SetActive(false);
            }
            // Every dialog starts hidden, whichever tab opened.
            tp.enabled=false;
            panel4.SetActive(false);
			content2.SetActive(false);
            content3.SetActive(false);
			dialogWindow.SetActive(false);
            dialogWindow3.SetActive(false);
            dialogWindow2.SetActive(false);
            dialogWindow1.SetActive(false);
            dialogWindow5.SetActive(false);
            yaoqing.SetActive(false);
            iscj = true;
		}
		
		// Update is called once per frame
		void Update() {
			
		}
		#endregion
		#region public method
		#endregion
		#region private method
		#endregion
	}
}
