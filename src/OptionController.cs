/*
 * GetVolume is static, so callers read the three stored volumes without an instance. Each volume
 * falls back to 1.0 when unset.
 */
using UnityEngine;

/// <summary>
/// オプション画面。音量の設定は PlayerPrefs に保存される（未設定なら最大）。
/// </summary>
public class OptionController : MonoBehaviour
{
    public static void GetVolume(out float master, out float bgm, out float se)
    {
        master = PlayerPrefs.GetFloat("VolumeMaster", 1.0f);
        bgm = PlayerPrefs.GetFloat("VolumeBGM", 1.0f);
        se = PlayerPrefs.GetFloat("VolumeSE", 1.0f);
    }
}
