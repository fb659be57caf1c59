/*
 * Lazily builds one shared LoadingTipsTerms from the "LoadingScreen/LoadingTips.ja-jp" text
 * resource on first access, then returns that same instance. If the resource does not load, the
 * cast yields null and the ToString call throws.
 */
using FennoRo.Models;
using UnityEngine;

public class LoadingTips
{
    static LoadingTipsTerms instance = null;

    public static LoadingTipsTerms Instance
    {
        get
        {
            if (LoadingTips.instance == null)
            {
                TextAsset text = (TextAsset)Resources.Load("LoadingScreen/LoadingTips.ja-jp", typeof(TextAsset));
                LoadingTips.instance = new LoadingTipsTerms(text.ToString());
            }
            return LoadingTips.instance;
        }
    }
}
