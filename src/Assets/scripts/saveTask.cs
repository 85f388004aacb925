/*
 * Holds the task list for the App scene, builds one button per saved task, and adds new tasks
 * entered on the form under dataSrc. Start takes the list that loadFromJson filled in its Awake on
 * the same GameObject; every Awake runs before any Start, so the file has already been read by
 * then. Each add rewrites tasks.json with the whole list and then resets the form. The children of
 * dataSrc use the same indices as loadFromAppScene: 0 name input, 1 day toggles, 3 repetitions, 4
 * distance and 5 duration panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using TMPro;

public class saveTask : MonoBehaviour
{
    public GameObject boxDispObj;
    public GameObject scrollCont;
    public GameObject dataSrc;
    
    public Button button;
    public saveItem save = new saveItem();

    void Awake()
    {
        button.onClick.AddListener(addToList);
    }

    void Start()
    {
        // This is the same object as loadFromJson.save, not a copy, so tasks added here also
        // appear in that component's list.
        save = GetComponent<loadFromJson>().save;
        instantiateTasks();
    }

    void saveToJson()
    {
        // JsonUtility serializes the public fields, so the JSON holds a data array with one record
        // per task.
        string json = JsonUtility.ToJson(save);
        Debug.Log(json);
        string path = Application.persistentDataPath + "/tasks.json";
        Debug.Log (path);
        // The file is replaced on each call, not appended to.
        File.WriteAllText(path, json);
    }

    void addToList()
    {
        taskData s = new taskData();
        s.taskName = dataSrc.transform.GetChild(0).GetComponent<TMP_InputField>().text;
        
        // get days of the week
        s.days[0] = dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Toggle>().isOn;
        s.days[1] = dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).GetComponent<Toggle>().isOn;
        s.days[2] = dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<Toggle>().isOn;
        s.days[3] = dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(3).GetComponent<Toggle>().isOn;
        s.days[4] = dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).GetComponent<Toggle>().isOn;
        s.days[5] = dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(5).GetComponent<Toggle>().isOn;
        s.days[6] = dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(6).GetComponent<Toggle>().isOn;

        //get tracking
        //repetitions
        if(dataSrc.transform.GetChild(3).gameObject.activeSelf)
        {
            // Same active-panel rule as the edit scene: repetitions wins over distance, and
            // duration is the fallback when neither panel is active, so a form with no panel shown
            // still saves as type 2 using the duration texts.
            s.trackTypes = 0;
            s.repsValues[0] = dataSrc.transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;// goal
            s.repsValues[1] = dataSrc.transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;// unit
        }
        else if(dataSrc.transform.GetChild(4).gameObject.activeSelf)
        {
            s.trackTypes = 1;
            s.distanceValues[0] = dataSrc.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;// distance goal
            s.distanceValues[1] = dataSrc.transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;// distance unit
        }
        //duration
        else
        {
            s.trackTypes = 2;
            s.durationValues[0] = dataSrc.transform.GetChild(5).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;// hours
            s.durationValues[1] = dataSrc.transform.GetChild(5).transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;// minutes
            s.durationValues[2] = dataSrc.transform.GetChild(5).transform.GetChild(2).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;// seconds
        }
        
        // Appending puts the new task last, so its 1-based position equals the new Count.
        save.data.Add(s);
        // The file is written before the form is cleared; clearing does not affect s, whose fields
        // already hold the strings and copied flags.
        saveToJson();

        // clear data
        dataSrc.transform.GetChild(0).GetComponent<TMP_InputField>().text = "";

        // clear toggles
        dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Toggle>().isOn = false;
        dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).GetComponent<Toggle>().isOn = false;
        dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<Toggle>().isOn = false;
        dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(3).GetComponent<Toggle>().isOn = false;
        dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).GetComponent<Toggle>().isOn = false;
        dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(5).GetComponent<Toggle>().isOn = false;
        dataSrc.transform.GetChild(1).transform.GetChild(0).transform.GetChild(6).GetComponent<Toggle>().isOn = false;
         
        // clear ctype
        //repetitions
        dataSrc.transform.GetChild(3).transform.GetChild(0).GetComponent<TMP_InputField>().text = "";
        // Every panel's inputs are cleared whichever type was saved, but their active states are
        // left as they are, so the next task starts with the same type selected.
        dataSrc.transform.GetChild(3).transform.GetChild(1).GetComponent<TMP_InputField>().text = "";

        //distance
        dataSrc.transform.GetChild(4).transform.GetChild(0).GetComponent<TMP_InputField>().text = "";
        dataSrc.transform.GetChild(4).transform.GetChild(1).GetComponent<TMP_InputField>().text = "";

        //duration
        dataSrc.transform.GetChild(5).transform.GetChild(0).GetComponent<TMP_InputField>().text = "";
        dataSrc.transform.GetChild(5).transform.GetChild(1).GetComponent<TMP_InputField>().text = "";
        dataSrc.transform.GetChild(5).transform.GetChild(2).GetComponent<TMP_InputField>().text = "";
    }

    void instantiateTasks()
    {
        // An empty list creates no buttons. Numbers run from 1 to Count, and loadFromAppScene
        // subtracts 1 to get the index: the first task gets 1 and is read at index 0.
        for(int i = 0; i < save.data.Count; i++)
        {
            GameObject newTask = Instantiate(boxDispObj);
            // Buttons are added to the scroll content in list order, so their order on screen
            // matches the file.
            newTask.transform.parent = scrollCont.transform;
            TextMeshProUGUI taskText = newTask.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
            taskText.text = save.data[i].taskName;
            newTask.GetComponent<switchScene>().num = i+1;
        }
    }
}
