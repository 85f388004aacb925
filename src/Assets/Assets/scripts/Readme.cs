using UnityEngine;

// This is a simple ScriptableObject used to keep the Readme info imported with this Asset.
public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    /// <summary>
    /// Serializable so Unity stores the sections array in the asset.
    /// </summary>
    [System.Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
