/*
 * Lists how a tutorial points to a spot: arrow, balloon, goddess or finger.
 */
namespace FennoRo.ViewModels
{
    public enum TutorialType
    {
        // パネルが指定の場所を指す
        Arrow,
        // 指定場所近辺に、指定位置を指す吹き出しを出す
        Balloon,
        // 指定場所近辺に女神を出す
        Goddess,
        // 指定場所に指を指すアイコンを表示する
        Finger,
    }
}
