using UnityEngine;

public class ResourceLoader
{
    /// <summary>
    /// Returns the text of a text resource, by its path under Resources without extension.
    /// </summary>
    public static string LoadResourceTextfile(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        return textAsset.text;
    }
}
