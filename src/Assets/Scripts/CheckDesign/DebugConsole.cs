/*
 * Mirrors Unity log messages into an on-screen scrolling list. Start hooks HandleLog into the
 * application log, and HandleLog adds the stack trace for errors and exceptions. WriteConsole then
 * timestamps the text, cuts it into rows that fit the list width, and keeps only the newest 100
 * rows, scrolled to the end.
 */
using System;
using UnityEngine;

public class DebugConsole : MonoBehaviour
{
    [SerializeField]
    private Transform ListItemPrehub;

    [SerializeField]
    private GameObject ConsoleObject;

    void Start()
    {
        // Replaces any log handler set before, including the one MapDebugDisplay sets in OnEnable;
        // OnDestroy clears it again with null.
        Application.RegisterLogCallback(HandleLog);
    }

    void OnDestroy()
    {
        Application.RegisterLogCallback(null);
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        string logtext = ((type == LogType.Error || type == LogType.Exception) ? " " + stackTrace : string.Empty);
        this.WriteConsole(logString + logtext);
    }

    /// <summary>
    /// コンソールに文字出力
    /// </summary>
    /// <param name="text"></param>
    void WriteConsole(string text)
    {
        var Console = ConsoleObject.GetComponent<UIScrollList>();
        const int fontSize = 7;
        // Characters per row, assuming 7 units per character: a width of 140 gives 20, so a
        // 45-character line becomes rows of 20, 20 and 5. The width must be at least 7 so that
        // size is at least 1 and each pass shortens data.
        int size = (int)(Console.viewableArea.x / fontSize);

        string data = DateTime.Now.ToString("HH:mm:ss") + " : " + text;
        while (data.Length > 0)
        {
            Transform newListItem = (Transform)Instantiate(ListItemPrehub, Vector3.zero, Quaternion.identity);

            SpriteText lText = newListItem.GetComponentInChildren<SpriteText>();
            lText.SetCharacterSize(15);
            string str = string.Empty;
            if (data.Length <= size)
            {
                str = data;
                data = string.Empty;
            }
            else
            {
                str = data.Substring(0, size);
                data = data.Substring(size, data.Length - size);
            }
            lText.Text = str;

            Console.AddItem(newListItem.gameObject);

            // Drops rows from the front, the oldest, so at most 100 stay.
            while (Console.Count > 100)
            {
                Console.RemoveItem(0, true);
            }

            Console.ScrollListTo(1f);
        }
    }

}
