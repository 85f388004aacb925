using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class loadFromJson : MonoBehaviour
{
    public saveItem save = new saveItem();
    /// <summary>
    /// Awake runs before saveTask.Start, which reads save from this component.
    /// </summary>
    void Awake()
    {
        loadFile(); 
    }

    void loadFile()
    {
        string path = Application.persistentDataPath + "/tasks.json";
        if(!File.Exists(path))
        {
            return; // first start: no tasks saved yet, the list stays empty
        }
        string json = File.ReadAllText(path);
        save = JsonUtility.FromJson<saveItem>(json);
    }
}
