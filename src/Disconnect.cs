/*
 * Keeps scene references to a tip object and info label, plus two shared static fields.
 */
using UnityEngine;

public class Disconnect : MonoBehaviour {

	public GameObject tip;
	public UILabel lableInfo;

	//在线标识
	public static string str;
	public static bool isst = false;
	
	void Start () {
		
	}
}
