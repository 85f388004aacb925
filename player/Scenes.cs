// The App and StatView scenes, built in code (Unity's scene files are not part of the sources)
// with the objects that the scripts look up, laid out as they look them up.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Their order is the index into a task's days, Mon first: Mon and Wed on give true, false,
    /// true, false, false, false, false.
    /// </summary>
    static readonly string[] days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

    public static void Register()
    {
        SceneManager.scenes["App"] = App;
        SceneManager.scenes["StatView"] = StatView;
    }

    static List<GameObject> App()
    {
        GameObject add = Make("Add", null), tasks = Make("Tasks", null), list = Make("List", null);
        GameObject form = Form("Form", false);
        Button submit = Make("Submit", form.transform).AddComponent<Button>();

        // The task box, outside the scene
        GameObject box = new GameObject("Task");
        box.AddComponent<Button>();
        box.AddComponent<switchScene>();
        // Name is the box's first child; the tests read a box's text from child 0.
        Make("Name", box.transform).AddComponent<TextMeshProUGUI>();

        AddTasks addTasks = add.AddComponent<AddTasks>();
        addTasks.addButton = add.AddComponent<Button>();
        addTasks.submitButton = submit;
        addTasks.container = tasks;
        addTasks.taskPrefab = box;
        addTasks.taskPrompt = form;
        addTasks.list = list;

        // The serialized field holds an empty list until tasks.json is read
        list.AddComponent<loadFromJson>().save.data = new List<taskData>();
        saveTask save = list.AddComponent<saveTask>();
        save.boxDispObj = box;
        save.scrollCont = tasks;
        save.dataSrc = form;
        save.button = submit;
        // The player prints the roots in this order; the box is not among them, so it is neither
        // printed nor sent Awake on load.
        return new List<GameObject> { add, tasks, form, list };
    }

    static List<GameObject> StatView()
    {
        GameObject info = Form("Info", true), completed = Make("Completed", null);
        loadFromAppScene view = Make("View", null).AddComponent<loadFromAppScene>();
        view.info = info;
        view.completeBox = completed.AddComponent<TextMeshProUGUI>();
        view.completeButton = Make("Complete", null).AddComponent<Button>();
        view.saveButton = Make("Save", null).AddComponent<Button>();
        view.deleteButton = Make("Delete", null).AddComponent<Button>();
        return new List<GameObject> { info, completed, view.completeButton.gameObject, view.saveButton.gameObject, view.deleteButton.gameObject, view.gameObject };
    }

    // 0 name, 1 Days holding seven toggles, 2 tracking choice, 3 to 5 the panels; the task view shows
    // the name and a label, where the form has a field and the buttons that show one panel each.
    static GameObject Form(string name, bool taskView)
    {
        GameObject form = Make(name, null);
        form.SetActive(taskView);
        if (taskView)
        {
            Make("Name", form.transform).AddComponent<TextMeshProUGUI>();
        }
        else
        {
            Field("Name", form.transform);
        }
        Transform toggles = Make("Toggles", Make("Days", form.transform).transform).transform;
        foreach (string day in days)
        {
            Make(day, toggles).AddComponent<Toggle>();
        }
        GameObject tracking = Make("Tracking", form.transform);
        // Made after Tracking, so they are children 3 to 5; their order, Repetitions, Distance,
        // Duration, matches tracking choices 0 to 2.
        GameObject[] panels = { Panel("Repetitions", form, "Goal", "Unit"), Panel("Distance", form, "Goal", "Unit"), Panel("Duration", form, "Hours", "Minutes", "Seconds") };
        foreach (GameObject panel in panels)
        {
            // The form opens on Repetitions; in the task view every panel starts hidden.
            panel.SetActive(!taskView && panel == panels[0]);
            if (!taskView)
            {
                // Each pass captures its own panel, so the Distance button shows only Distance.
                Make(panel.name, tracking.transform).AddComponent<Button>().onClick.AddListener(() =>
                {
                    foreach (GameObject other in panels)
                    {
                        other.SetActive(other == panel);
                    }
                });
            }
        }
        if (taskView)
        {
            tracking.AddComponent<TextMeshProUGUI>().text = "Tracking";
        }
        return form;
    }

    static GameObject Panel(string name, GameObject form, params string[] fields)
    {
        GameObject panel = Make(name, form.transform);
        foreach (string field in fields)
        {
            Field(field, panel.transform);
        }
        return panel;
    }

    // As TextMeshPro lays a field out at run time: Text Area holding Caret, Placeholder and Text
    static void Field(string name, Transform parent)
    {
        TMP_InputField field = Make(name, parent).AddComponent<TMP_InputField>();
        Transform area = Make("Text Area", field.transform).transform;
        Make("Caret", area);
        Make("Placeholder", area);
        // Set so that typing in the field, or clearing it, also shows in Text.
        field.textComponent = Make("Text", area).AddComponent<TextMeshProUGUI>();
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject made = new GameObject(name);
        // Each new child goes last, so creation order is the child order the index-based layout
        // depends on.
        made.transform.parent = parent;
        return made;
    }
}
