/*
 * Keeps a login token as UTF-8 text in a file under Unity's temporary cache path. Read returns the
 * whole file, or an empty string on any failure, including a missing file. Write replaces the
 * file's contents, and its errors are logged and swallowed.
 */
using FennoRo.Models;
using UnityEngine;
using System.IO;
using System.Text;

public class EditorLoginTokenReader : ILoginToken
{

	public EditorLoginTokenReader () {}

    public string Read()
    {
        try 
        {
            using (StreamReader sr = new StreamReader(File.OpenRead(Application.temporaryCachePath+"LoginToken.dat"),Encoding.UTF8)) 
            {
	            string value = sr.ReadToEnd ();
				return value;
			}
		} 
        catch
        {
        	Debug.Log("Read Error");
            return string.Empty;
        }
    }

    public void Write(string loginToken)
    {
        try
        {
            // FileMode.Create truncates any existing token, and FileShare.None keeps other opens
            // out while writing.
            using (StreamWriter sw = new StreamWriter(File.Open(Application.temporaryCachePath+"LoginToken.dat", FileMode.Create, FileAccess.Write, FileShare.None), Encoding.UTF8))
            {
                sw.Write(loginToken);
            }
        }
        catch
        {
			Debug.Log("Write Error");
        }
    }
}
