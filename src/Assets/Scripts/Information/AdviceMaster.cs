/*
 * Immutable advice definition: the repeated code is cast to REPEATED, and the navigation button
 * label falls back to the scene name when empty. The close label always comes from the term
 * definitions, and ToString joins the main fields with commas.
 */
using UnityEngine;

public class AdviceMaster
{
    public AdviceMaster(string key, string text, string imageId, int repeated, string navi, string naviButtonName)
    {
		AdviceId = key;
		Text = text;
		ImageId = imageId;
		Repeated = (REPEATED)repeated;
		NaviSceneName = navi;
		NaviButtonName = (string.IsNullOrEmpty(naviButtonName)) ? navi : naviButtonName;
		CloseButtonName = TermDefinition.Instance.Close;
    }
	
	public string AdviceId {get; private set;}
	public string Text {get; private set;}
	public string ImageId {get; private set;}
	public REPEATED Repeated {get; private set;}
	public string NaviSceneName {get; private set;}
	public string NaviButtonName {get; private set;}
	public string CloseButtonName {get; private set;}
	
	public enum REPEATED
	{
		MANY = -1,
		LOGIN = 0,
		ONECE = 1,
	}
	
	public override string ToString()
	{
		return AdviceId + "," + Text + "," +  ImageId + "," + Repeated + "," + NaviSceneName + ",";
	}
}
