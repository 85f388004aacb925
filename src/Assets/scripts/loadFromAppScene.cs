/*
 * Shows one saved task for editing and writes changes back to tasks.json in the persistent data
 * folder. Awake loads the whole list and fills the info panel from the entry chosen by the taskVal
 * pref, a 1-based position stored by switchScene. Delete, save and complete each change that
 * in-memory list, rewrite the whole file and load the App scene. Children of info are reached by
 * fixed index: 0 name header, 1 day toggles, 3 repetitions, 4 distance and 5 duration panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using TMPro;
using UnityEngine.SceneManagement;

public class loadFromAppScene : MonoBehaviour
{
    public saveItem save = new saveItem();
    public GameObject info;

    public Button saveButton;
    public Button deleteButton;
    public Button completeButton;
    public TextMeshProUGUI completeBox;

    void Awake()
    {
        // The file is loaded before the listeners are added, so the panel is filled as soon as the
        // scene wakes.
        loadFile();
        deleteButton.onClick.AddListener(deleteItem);
        saveButton.onClick.AddListener(saveItem);
        completeButton.onClick.AddListener(complete);
    }

    void loadFile()
    {
        string path = Application.persistentDataPath + "/tasks.json";
        // The file must already exist, because File.ReadAllText throws when it is missing.
        string json = File.ReadAllText(path);
        save = JsonUtility.FromJson<saveItem>(json);
        initVals();
    }

    void initVals()
    {
        // taskVal must lie between 1 and Count: for the third task the pref holds 3 and the list
        // index is 2. PlayerPrefs.GetInt returns 0 for an unset key, which gives index -1.
        taskData taskVal = save.data[PlayerPrefs.GetInt("taskVal") - 1]; // get current task #

        info.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = taskVal.taskName; // get the sidebar header

        // set toggles of the question seciton
        info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Toggle>().isOn = taskVal.days[0];
        info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).GetComponent<Toggle>().isOn = taskVal.days[1];
        info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<Toggle>().isOn = taskVal.days[2];
        info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(3).GetComponent<Toggle>().isOn = taskVal.days[3];
        info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).GetComponent<Toggle>().isOn = taskVal.days[4];
        info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(5).GetComponent<Toggle>().isOn = taskVal.days[5];
        info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(6).GetComponent<Toggle>().isOn = taskVal.days[6];

        // set tracking
        if(taskVal.trackTypes == 0)
        {
            // Only the panel for the stored type is switched on. The other two keep whatever
            // active state the scene gives them, and saveItem later picks the type from these
            // active states.
            info.transform.GetChild(3).gameObject.SetActive(true);
            info.transform.GetChild(3).transform.GetChild(0).GetComponent<TMP_InputField>().text = taskVal.repsValues[0]; // number
            info.transform.GetChild(3).transform.GetChild(1).GetComponent<TMP_InputField>().text = taskVal.repsValues[1]; // quant
            
        }
       
        else if(taskVal.trackTypes == 1)
        {
            info.transform.GetChild(4).gameObject.SetActive(true);
            info.transform.GetChild(4).transform.GetChild(0).GetComponent<TMP_InputField>().text = taskVal.distanceValues[0]; // distance goal
            info.transform.GetChild(4).transform.GetChild(1).GetComponent<TMP_InputField>().text = taskVal.distanceValues[1]; // distance unit
        }
        else
        {
            // Any trackTypes value other than 0 or 1 ends up here and is shown as a duration.
            info.transform.GetChild(5).gameObject.SetActive(true);
            info.transform.GetChild(5).transform.GetChild(0).GetComponent<TMP_InputField>().text = taskVal.durationValues[0];// hours
            info.transform.GetChild(5).transform.GetChild(1).GetComponent<TMP_InputField>().text = taskVal.durationValues[1];// minutes
            info.transform.GetChild(5).transform.GetChild(2).GetComponent<TMP_InputField>().text = taskVal.durationValues[2];// seconds
        }

        completeBox.text = taskVal.timesCompleted.ToString();
    }

    void deleteItem()
    {
        taskData data = save.data[PlayerPrefs.GetInt("taskVal") -1];
        // Remove matches by reference, so the exact entry fetched above is removed even if another
        // task has equal values. Every later task moves down one position, and buttons numbered by
        // position, as saveTask numbers them, follow that shift.
        save.data.Remove(data);
        string json = JsonUtility.ToJson(save);
        Debug.Log(json);
        string path = Application.persistentDataPath + "/tasks.json";
        Debug.Log(path);
        // The whole file is overwritten with the list minus the removed entry.
        File.WriteAllText(path, json);
        SceneManager.LoadScene("App");

    }

    void saveItem()
    {
        // s is the object held in save.data, so setting its fields edits the list in place before
        // it is serialized.
        taskData s = save.data[PlayerPrefs.GetInt("taskVal") -1];
        s.days[0] = info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Toggle>().isOn;
        s.days[1] = info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).GetComponent<Toggle>().isOn;
        s.days[2] = info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<Toggle>().isOn;
        s.days[3] = info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(3).GetComponent<Toggle>().isOn;
        s.days[4] = info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).GetComponent<Toggle>().isOn;
        s.days[5] = info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(5).GetComponent<Toggle>().isOn;
        s.days[6] = info.transform.GetChild(1).transform.GetChild(0).transform.GetChild(6).GetComponent<Toggle>().isOn;
            // change track values        
        if(info.transform.GetChild(3).gameObject.activeSelf)
        {
            // The type follows whichever panel is active, checked in the order repetitions, then
            // distance, with duration as the fallback. If several panels are active, the first one
            // checked wins.
            s.trackTypes = 0;
            // The values come from the text component at child 0, child 0, child 2 of each field,
            // whereas initVals writes to the TMP_InputField one level up.
            s.repsValues[0] = info.transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
            s.repsValues[1] = info.transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
        }
        else if(info.transform.GetChild(4).gameObject.activeSelf)
        {
            s.trackTypes = 1;
            s.distanceValues[0] = info.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
            s.distanceValues[1] = info.transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
        }
        else
        {
            s.trackTypes = 2;
            s.durationValues[0] = info.transform.GetChild(5).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
            s.durationValues[1] = info.transform.GetChild(5).transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
            s.durationValues[2] = info.transform.GetChild(5).transform.GetChild(2).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
        }

        // The task name is left unchanged. Only the days, the tracking type and that type's values
        // are updated, and the values stored for the other types stay as they were.
        string json = JsonUtility.ToJson(save);
        Debug.Log(json);
        string path = Application.persistentDataPath + "/tasks.json";
        Debug.Log(path);
        File.WriteAllText(path, json);
        SceneManager.LoadScene("App");
    }

    void complete() // when complete button is clicked
    {
        // The count is raised on the in-memory entry first, so the saveItem call that follows
        // stores it together with any edits made on the form, then returns to App.
        save.data[PlayerPrefs.GetInt("taskVal") -1].timesCompleted += 1;
        saveItem();
    } 
}
