/*
 * Names the two layers a tutorial element can be placed on: GUI or the background.
 */
using UnityEngine;

namespace FennoRo.ViewModels
{
    public enum TutorialLayerName
    {
        /// <summary>GUIレイヤー。 </summary>
        GUI,
        /// <summary>背景レイヤー。</summary>
        Default
    }
}
