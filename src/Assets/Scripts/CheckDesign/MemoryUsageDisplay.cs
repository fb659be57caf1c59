/*
 * Draws the device name and memory figures from SystemBinding as a label, refreshing the figures
 * about once a second. It cycles the label color each time the component is enabled.
 */
using Solleren.NativeCodes;
using UnityEngine;

public class MemoryUsageDisplay : MonoBehaviour {

	private float elapsedTime = 0f;

	// Use this for initialization
	void Start () {
        deviceName = SystemBinding.GetDeviceName();
	}
	
	// Update is called once per frame
	void Update () {
	}

    private uint usedMemory;
    private uint availMemory;
    private uint memorySize;

    private string deviceName = "hoge";

    void OnEnable() {
        colindex++;
    }

    void OnGUI () {
        elapsedTime += Time.deltaTime;
        // Values are read only after more than one second has accumulated, so they show 0 until
        // the first read.
        if (elapsedTime > 1f)
        {
            elapsedTime = 0f;
            usedMemory = SystemBinding.GetMemoryUsage();
            availMemory = SystemBinding.GetAvailMemory();
            memorySize = SystemBinding.GetMemorySize();
        }

        Color[] colors = {
                             Color.white, Color.green, Color.magenta, Color.cyan, Color.yellow
                         };
        // colindex is static, so it is shared by all instances; it grows on each OnEnable and
        // picks the next of five colors.
        GUI.color = colors[colindex % colors.Length];
        // Byte counts are divided by 1024 in integer math: 999*1024*1024 bytes shows as 1,022,976
        // with grouping.
        GUI.Label(new Rect(Screen.width * 0.2f, 0f, 300f, 100f), // 仮。
            "" +
            this.deviceName + " : " + 
            (usedMemory / 1024).ToString("#,0") + " / " +
            (availMemory / 1024).ToString("#,0") + " / " +
            (memorySize / 1024).ToString("#,0") + "kbyte");
    }

    private static int colindex = 0;
}
