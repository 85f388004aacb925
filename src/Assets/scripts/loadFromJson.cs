using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class loadFromJson : MonoBehaviour
{
    public saveItem save = new saveItem();
    void Awake()
    {
        loadFile(); 
    }

    void loadFile()
    {
        string path = Application.persistentDataPath + "/tasks.json";
        string jsonLinks = File.ReadAllText(path);
        save = JsonUtility.FromJson<saveItem>(jsonLinks);
    }
}
