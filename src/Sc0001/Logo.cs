/*
 * Runs the startup splash for two images: each coroutine fetches a numeric code text from a base
 * URL kept in PlayerPrefs and compares it with the code saved last time. It then either downloads
 * the image, saves it under persistentDataPath and records the new code, or loads the cached file.
 * The first image goes to plane and the second to share. Each path ends by raising isImageOk or
 * isShareOK, which Update polls before loading Sc0002, and an 8-second check in Update loads it
 * anyway.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using Lantatix.Utils;

namespace Lantatix.Sc0001{
	public class Logo : MonoBehaviour {
	public GameObject plane;
	public GameObject share;
	private string imageUrl = string.Empty;
	private string shareUrl = string.Empty;
	private WWW www;
	private WWW imageCodeWww;
	private WWW shareCodeWww;
	private WWW shareWww;
	private string filePath ;
	private string shareFilePath ;
	/// <summary>
	/// Guards the 8-second fallback in Update so that it runs once.
	/// </summary>
	private bool isOk = true;
	private Texture2D advertise ;
	private Texture2D newTexture;
	private Texture2D newShareTexture;
    private int imageCode;
	private int shareCode;
    public GameObject WebOutTime;
	private bool shareChage;
	private bool isShareOK ;
	private bool isImageOk;

	void Awake(){
		Debuger.EnableLog = false;
		imageUrl = Application.persistentDataPath + "/picture.jpg";
		shareUrl = Application.persistentDataPath + "/share.jpg";
		StartCoroutine(getImageCode());
		StartCoroutine(getShareCode());
	}
	
	void Start () {
	}

	void Update(){
		if(isImageOk&&isShareOK){
			// When the stored version differs or the share image was just replaced, isShareOK is
			// cleared, so the load below is skipped. waitLoad only waits and sets nothing, so the
			// scene change then comes from the 8-second check, which by then finds the version
			// equal.
			if (PlayerPrefs.GetInt("version")!=PomeloClientUtils.version||shareChage) {
				isShareOK = false;
				plane.SetActive(false);
				PlayerPrefs.SetInt("version",PomeloClientUtils.version);
				StartCoroutine(waitLoad(2f));
			}
		}
		if(isImageOk&&isShareOK){
			isShareOK = false;
			Application.LoadLevel("Sc0002");
		}

		// Fallback when a check never finishes, for example with no network, unreadable code
		// text or a failed download. isOk makes it fire only once.
		if (Time.timeSinceLevelLoad>8f&&isOk) {
			isOk = false;
			if (PlayerPrefs.GetInt("version")!=PomeloClientUtils.version) {
				plane.SetActive(false);
				PlayerPrefs.SetInt("version",PomeloClientUtils.version);
				StartCoroutine(waitLoad(2f));
			}else{
				Application.LoadLevel("Sc0002");
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	//图片替换完成，调动下一场景
	IEnumerator waitReplace(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// Set only after the delay, so the image stays visible for at least 2 seconds before
		// Update may switch scenes.
		isImageOk = true;
	}

	IEnumerator waitLoad(float waitTime) {
		yield return new WaitForSeconds(waitTime);
	}

	IEnumerator GetImage () { 

		string url=PlayerPrefs.GetString("imageCodeUrl")+"/picture.jpg";

		www = new WWW(url); 
		yield return www;
		// A failed download keeps the old file and code; the 8-second path then goes on.
		if (www.error != null) yield break;
		newTexture = www.texture;
		filePath = Application.persistentDataPath + "/picture.jpg";
		Debuger.Log("--------------image---------------"+filePath);
		// The bytes are PNG although the file is named .jpg; LoadImage in imageByterToTextrue
		// decodes either format.
		byte[] pngData = newTexture.EncodeToPNG();
		File.WriteAllBytes(filePath, pngData);
		plane.GetComponent<UITexture>().material.mainTexture = newTexture;

		// The code is saved only after the file is written, so an interrupted download is fetched
		// again on the next launch.
		PlayerPrefs.SetInt("imageCode",imageCode);
		StartCoroutine(waitReplace(2f));
	}
	
	IEnumerator getImageCode(){
	// With no network the warning object is shown and neither flag is ever set, which leaves the
	// 8-second fallback to change scene.
	if (Application.internetReachability == NetworkReachability.NotReachable)
	   {
		  
		  Debug.Log("网络1不可用");
		 WebOutTime.SetActive(true);
	   } else {
			
			
				WebOutTime.SetActive(false);
				// An empty base URL is replaced by a default and saved, so both coroutines build
				// their URLs from the same key.
				if (PlayerPrefs.GetString("imageCodeUrl")==string.Empty) {
					PlayerPrefs.SetString("imageCodeUrl","http://ads.example/banner");
				}
				string codeUrl=PlayerPrefs.GetString("imageCodeUrl")+"/ImageCode.txt";
				imageCodeWww=new WWW(codeUrl);
				yield return imageCodeWww;			
				// int.Parse throws on non-numeric text, which ends this coroutine before
				// isUpdateImage runs.
				imageCode=int.Parse(imageCodeWww.text);
				isUpdateImage();
		}
	}

	void isUpdateImage(){
		// Downloads when the remote code differs from the saved one, for example remote 5 against
		// saved 4, or when the cached file is missing; otherwise it reuses the cache.
		if (int.Parse(imageCodeWww.text)!=PlayerPrefs.GetInt("imageCode")) {
			Debuger.Log("文件1开始下载");
			StartCoroutine(GetImage());
		}else  if(!File.Exists(imageUrl)){
			Debuger.Log("文件1不存在");
			StartCoroutine(GetImage());
		}else{
			Debuger.Log("文件1已存在");			
			resetMaterial();
		}
	}
	
	void resetMaterial() {
		advertise = imageByterToTextrue(ResourcesBytes(imageUrl));
		plane.GetComponent<UITexture>().material.mainTexture = advertise;
		StartCoroutine(waitReplace(2f));
	}
	
	public byte[] ResourcesBytes(string path)
	{
		// Reads the whole file into one array. On any exception it loads Sc0002 directly and
		// returns null.
		try
		{
			using (FileStream fileStream = new System.IO.FileStream(path, FileMode.Open, FileAccess.Read))
			{
				byte[] byteRead = new Byte[fileStream.Length];

				fileStream.Read(byteRead, 0, (int)fileStream.Length);

				return byteRead;
			}
		} catch (Exception) {
			Application.LoadLevel("Sc0002");
			return null;
		}
	}
	
	public Texture2D imageByterToTextrue(byte[] imagebytes) {
		try{
			Texture2D texture = new Texture2D(10, 10);
			texture.LoadImage(imagebytes);
			return texture;
		}
		catch(Exception){
			Application.LoadLevel("Sc0002");
			return null;
		}
	}	

	//第二张广告图片
	IEnumerator getShareCode() { 
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			
			Debug.Log("网络2不可用");
			WebOutTime.SetActive(true);
		} else {
			
			
			WebOutTime.SetActive(false);
			if (PlayerPrefs.GetString("imageCodeUrl")==string.Empty) {
				PlayerPrefs.SetString("imageCodeUrl","http://ads.example/banner");
			}
			string codeUrl=PlayerPrefs.GetString("imageCodeUrl")+"/ShareCode.txt";
			shareCodeWww=new WWW(codeUrl);
			yield return shareCodeWww;			
			shareCode=int.Parse(shareCodeWww.text);
			isUpdateShare(); 
		}
	}

	void isUpdateShare(){
		if (int.Parse(shareCodeWww.text)!=PlayerPrefs.GetInt("ShareCode")) {
			Debuger.Log("文件2开始下载");
			StartCoroutine(GetShare());
		}else  if(!File.Exists(shareUrl)){
			Debuger.Log("文件2不存在");
			StartCoroutine(GetShare());
		}else{
			Debuger.Log("文件2已存在");			
			shareMaterial();
		}
	}

	IEnumerator GetShare () { 
		string url=PlayerPrefs.GetString("imageCodeUrl")+"/share.jpg";
		
		shareWww = new WWW(url); 
		yield return shareWww;
		if (shareWww.error != null) yield break;
		newShareTexture = shareWww.texture;
		shareFilePath = Application.persistentDataPath + "/share.jpg";
		Debuger.Log("--------------share---------------"+shareFilePath);
		byte[] pngData = newShareTexture.EncodeToPNG();
		File.WriteAllBytes(shareFilePath, pngData);
		share.GetComponent<UITexture>().material.mainTexture = newShareTexture;
		PlayerPrefs.SetInt("ShareCode",shareCode);
		// shareChage sends Update into the version branch, and isShareOK is raised at once, with
		// no 2-second delay as isImageOk has.
		shareChage = true;
		isShareOK = true;
	}

	void shareMaterial() {
		share.GetComponent<UITexture>().material.mainTexture = imageByterToTextrue(ResourcesBytes(shareUrl));
		isShareOK = true;
	}
	private void onNext(){
		Application.LoadLevel("Sc0002");
	}
	private void onShare() {
		StringUtil.ShareMethod();
	}
}
}
