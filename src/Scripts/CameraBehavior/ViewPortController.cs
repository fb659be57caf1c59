/*
 * Fits the cameras' viewports to the 480×320 design aspect ratio on the device screen. It narrows
 * the width on wider screens and the height on taller ones, centring in both cases. When the
 * ratios differ it also spawns the ViewPortCamera prefab at Start and, each frame, records in the
 * input proxy whether a touch began outside the main camera's pixel rectangle.
 */
using UnityEngine;
using FennoRo.Constant;

public class ViewPortController : MonoBehaviour
{
	//-----------------------
	//	PRIVATE
	//-----------------------
	private static float viewWidth = 480;
	private static float viewHeight = 320;
	private static float viewRatio = viewWidth / viewHeight;

	private InputProxy inputProxy;

	private float deviceRatio = 1.5f;

	//-----------------------
	//	MONOBEHAVIOUR
	//-----------------------
	void Awake()
	{
		var inputProxyObject = GameObject.Find("InputProxy");
		if(inputProxyObject != null)
		{
			inputProxy = inputProxyObject.GetComponent<InputProxy>();
		}

		float deviceWidth = (DisplayMetricsAndroid.WidthPixels * DisplayMetricsAndroid.Density);
		float deviceHeight = (DisplayMetricsAndroid.HeightPixels * DisplayMetricsAndroid.Density);

		deviceRatio = deviceWidth / deviceHeight;

		if(deviceRatio != viewRatio)
		{
			// Viewport fraction that keeps the design ratio; a 2000×1000 device gives width
			// 1000×1.5/2000 = 0.75 and x = 0.125.
			float width = (deviceHeight * (viewWidth / viewHeight)) / deviceWidth;
			float height = (deviceWidth * (viewHeight / viewWidth)) / deviceHeight;

			//xy 要は拡張されて変わる左下の座標
			float x = (1 - width) / 2;
			float y = (1 - height) / 2;

			foreach(Camera cameraObj in Camera.allCameras)
			{
				Rect rect = cameraObj.rect;

				//高さを画面全体に合わせる
				if(deviceRatio > viewRatio)
				{
					if(rect.width == 1.0f)
					{
						cameraObj.rect = new Rect(x,rect.y,width,rect.height);
					}
					else
					{
						// A camera already narrower than full width is scaled by the same factor
						// and recentred.
						width = rect.width * width;
						x = (1 - width) / 2;
						cameraObj.rect = new Rect(x,rect.y,width,rect.height);
					}
				}
				//幅を画面全体に合わせる
				else if(deviceRatio < viewRatio)
				{
					if(rect.height == 1.0f)
					{
						cameraObj.rect = new Rect(rect.x,y,rect.width,height);
					}
					else
					{
						// Cameras shorter than full height get the same scaling and recentring
						// vertically.
						height = rect.height * height;
						y = (1 - height) / 2;
						cameraObj.rect = new Rect(rect.x,y,rect.width,height);
					}
				}
			}
		}
	}

	void Start()
	{
		if(deviceRatio != viewRatio)
		{
			Object obj = Resources.Load("Common/Prefabs/ViewPortCamera");
			Instantiate(obj);
		}

		Camera.main.backgroundColor = Constants.mainCameraBackgroundColor;
	}

	void Update()
	{
		if(inputProxy != null)
		{
			if(deviceRatio != viewRatio)
			{
				if(Input.touchCount > 0)
				{
                    if(Input.GetTouch(0).phase == TouchPhase.Began)
                    {
						// Checked only when a touch begins, so the flag keeps that value until the
						// next touch begins.
						inputProxy.IsOutsideViewPort = !Camera.main.pixelRect.Contains(Input.GetTouch(0).position);
                    }
				}
			}
		}
	}
}
