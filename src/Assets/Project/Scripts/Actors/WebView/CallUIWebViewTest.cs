using UnityEngine;

public class CallUIWebViewTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Debug buttons that open and close the web view, drawn at fixed screen rectangles.
	/// </summary>
	void OnGUI() 
	{
		if (GUI.Button(new Rect(0, 480, 200, 200), "Call Html")) 
		{
			FennoRo.Models.GameModel.Current.WebViewController.Open("http://www.yahoo.co.jp");
		}
		
		if (GUI.Button(new Rect(300, 480, 200, 200), "Close")) 
		{
			FennoRo.Models.GameModel.Current.WebViewController.Close();
		}
	}
}
