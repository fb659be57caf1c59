/*
 * Shows a frame rate averaged over updateInterval seconds and colored by speed: Update sums
 * per-frame rates and resets them each interval, and OnGUI draws the last average.
 */
using UnityEngine;

public class FramePerSecondDisplay : MonoBehaviour {

	private float accum;        //平均FPS値算出用
	private int frames;         //平均FPS値算出用
	private float timeleft;     //次の取得までの時間
	private float fps;          //FPS値

	/// <summary>
	/// フレームレート取得間隔
	/// </summary>
	[SerializeField]
	float updateInterval = 0.5f;

	// Use this for initialization
	void Start () {
        timeleft = updateInterval;

        transform.localPosition = new Vector3(0f, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;

		//そのときのFPS値をチェック
		accum += Time.timeScale/Time.deltaTime;

		//フレーム数を増加
		++frames;

		if(timeleft <= 0.0f)
		{
			fps = ((accum / (float)frames) );

			//指定間隔で再度取得
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

	void OnGUI ()
	{
		// Under 10 is red, 10 to under 30 is yellow, otherwise green; before the first interval
		// ends, fps is 0 and shows red.
		if(fps < 10) {
            GUI.color = UnityEngine.Color.red;
		} else {
			if (fps < 30) {
                GUI.color = UnityEngine.Color.yellow;
			} else {
                GUI.color = UnityEngine.Color.green;
			}
		}
		
		string format = System.String.Format("{0:F2} FPS", fps);
		GUI.Label(new Rect(10, 0, 250, 20), format);
	}
}
