/*
 * Runs the app through the player's scene builders and the stub engine, with tasks.json seeded and
 * read back in a temporary folder of each test's own. A test builds the App scene with Load, or
 * reaches the task view with Open, then acts through Click and Type. Both find objects by a
 * slash-separated path from the scene roots. Click invokes a button's listeners and then completes
 * any scene load they asked for, as the player's loop does, so a switch of scene has taken effect
 * before the next assertion. Saved reads the file back to check what the scripts wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scenes, PlayerPrefs and the data folder are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What a user does in the app, clicking and typing, through the player's scenes and the scripts.
public class AppTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own empty folder, which
    /// Dispose deletes with its contents.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public AppTests()
    {
        // The data path is static, so this setting stays until the next test's constructor points
        // it at that test's own folder.
        Application.persistentDataPath = folder;
        // Assigning through the dictionary's indexer replaces the two entries, so registering
        // again for each test does no harm.
        Scenes.Register();
    }

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void OpenListShowsSavedTasksInOrderNumbered()
    {
        // Boxes gives each box's name, then its number; the test expects numbers from 1 in the
        // file's order.
        Save(Task("Run", 1, "5", "km"), Task("Read", 0, "20", "pages"));
        Load("App");
        Assert.Equal(new[] { "Run 1", "Read 2" }, Boxes());
    }

    [Fact]
    public void AddButtonShowsThenHidesForm()
    {
        Load("App");
        Assert.False(Find("Form").activeSelf);
        Click("Add");
        Assert.True(Find("Form").activeSelf);
        Click("Add");
        Assert.False(Find("Form").activeSelf);
    }

    [Fact]
    public void AddTaskOnFirstStartWritesShownPanelAndClearsForm()
    {
        // Debug.Log writes to Console.Error, and Send logs what Awake or Start throws, so
        // capturing the error stream around the load reveals any such exception.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        Load("App");
        Console.SetError(error);
        Assert.Equal("", log.ToString()); // no tasks.json yet: nothing to read, nothing thrown
        Assert.Empty(Boxes());
        Click("Add");
        Type("Form/Name", "Run");
        Find("Form/Days/Toggles/Mon").GetComponent<Toggle>().isOn = true;
        Find("Form/Days/Toggles/Wed").GetComponent<Toggle>().isOn = true;
        // A value typed in Repetitions before switching to Distance shows that the panel left
        // shown decides trackTypes and the values kept.
        Type("Form/Repetitions/Goal", "20");
        Click("Form/Tracking/Distance");
        Type("Form/Distance/Goal", "5");
        Type("Form/Distance/Unit", "km");
        Click("Form/Submit");

        Assert.Equal(new[] { "Run 1" }, Boxes());
        taskData saved = Assert.Single(Saved());
        Assert.Equal("Run", saved.taskName);
        // Index 0 is Mon, as in the scene's day order Mon to Sun.
        Assert.Equal(new[] { true, false, true, false, false, false, false }, saved.days);
        Assert.Equal(1, saved.trackTypes);
        Assert.Equal(new[] { "5", "km" }, saved.distanceValues);
        Assert.False(Find("Form").activeSelf);
        Assert.Equal("", Find("Form/Name").GetComponent<TMP_InputField>().text);
        // The field's setter also writes its Text component, so an empty Text shows that the form
        // was cleared through text.
        Assert.Equal("", Find("Form/Distance/Goal/Text Area/Text").GetComponent<TextMeshProUGUI>().text);
        Assert.False(Find("Form/Days/Toggles/Mon").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void OpenTaskShowsTheClickedOne()
    {
        // With trackType 2 the values fill durationValues in order: Hours "1", Minutes "30",
        // Seconds "0", so the Minutes field is expected to show "30".
        taskData read = Task("Read", 2, "1", "30", "0");
        read.days[6] = true;
        read.timesCompleted = 3;
        Save(Task("Run", 1, "5", "km"), read);
        Open(2);

        Assert.Equal("StatView", SceneManager.sceneName);
        Assert.Equal("Read", Find("Info/Name").GetComponent<TextMeshProUGUI>().text);
        Assert.True(Find("Info/Days/Toggles/Sun").GetComponent<Toggle>().isOn);
        Assert.False(Find("Info/Days/Toggles/Mon").GetComponent<Toggle>().isOn);
        Assert.False(Find("Info/Repetitions").activeSelf || Find("Info/Distance").activeSelf);
        Assert.True(Find("Info/Duration").activeSelf);
        Assert.Equal("30", Find("Info/Duration/Minutes").GetComponent<TMP_InputField>().text);
        Assert.Equal("3", Find("Completed").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void CompleteCountsOneAndGoesBackToList()
    {
        taskData run = Task("Run", 1, "5", "km");
        run.timesCompleted = 3;
        Save(Task("Read", 0, "20", "pages"), run);
        Open(2);
        Click("Complete");
        Assert.Equal("App", SceneManager.sceneName);
        // Only the opened task changes: Run goes from 3 to 4 and Read keeps 0, with the file's
        // order unchanged.
        Assert.Equal(new[] { 0, 4 }, Saved().Select(task => task.timesCompleted));
    }

    [Fact]
    public void SaveKeepsEditsNameAndCount()
    {
        taskData run = Task("Run", 1, "5", "km");
        run.timesCompleted = 2;
        Save(run);
        Open(1);
        Find("Info/Days/Toggles/Tue").GetComponent<Toggle>().isOn = true;
        Type("Info/Distance/Goal", "10");
        Click("Save");

        Assert.Equal("App", SceneManager.sceneName);
        taskData saved = Assert.Single(Saved());
        Assert.Equal(("Run", 2, 1), (saved.taskName, saved.timesCompleted, saved.trackTypes));
        Assert.Equal(new[] { false, true, false, false, false, false, false }, saved.days);
        Assert.Equal(new[] { "10", "km" }, saved.distanceValues);
    }

    [Fact]
    public void DeleteRemovesEntryAndRenumbersList()
    {
        Save(Task("Run", 1, "5", "km"), Task("Read", 0, "20", "pages"), Task("Swim", 0, "4", "laps"));
        Open(2);
        Click("Delete");
        Assert.Equal(new[] { "Run", "Swim" }, Saved().Select(task => task.taskName));
        Assert.Equal(new[] { "Run 1", "Swim 2" }, Boxes());
    }

    static taskData Task(string name, int trackType, params string[] values)
    {
        taskData task = new taskData { taskName = name, trackTypes = trackType };
        // The array is picked by index 0, 1 or 2. For example, Task("Run", 1, "5", "km") writes
        // "5" and "km" into distanceValues from position 0.
        values.CopyTo(new[] { task.repsValues, task.distanceValues, task.durationValues }[trackType], 0);
        return task;
    }

    void Save(params taskData[] tasks) =>
        File.WriteAllText(Path.Combine(folder, "tasks.json"), JsonUtility.ToJson(new saveItem { data = tasks.ToList() }));

    List<taskData> Saved() => JsonUtility.FromJson<saveItem>(File.ReadAllText(Path.Combine(folder, "tasks.json"))).data;

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene only records the name; CompleteLoad builds the roots and sends Awake to every
        // MonoBehaviour, then Start.
        SceneManager.CompleteLoad();
    }

    // Opens the task view from the box numbered n in the list.
    static void Open(int n)
    {
        Load("App");
        Find("Tasks").transform.GetChild(n - 1).GetComponent<Button>().onClick.Invoke();
        // Without this step, roots would still hold the App scene, and lookups such as Info would
        // fail.
        SceneManager.CompleteLoad();
    }

    // Each box's text and number, in the list's order.
    static IEnumerable<string> Boxes()
    {
        Transform tasks = Find("Tasks").transform;
        // Child 0 is the Name object from the task box, the one that holds its TextMeshProUGUI.
        return Enumerable.Range(0, tasks.childCount).Select(i => tasks.GetChild(i))
            .Select(box => box.GetChild(0).GetComponent<TextMeshProUGUI>().text + " " + box.GetComponent<switchScene>().num);
    }

    // A click, then the scene load it asked for, as the player does.
    static void Click(string path)
    {
        Find(path).GetComponent<Button>().onClick.Invoke();
        SceneManager.CompleteLoad();
    }

    static void Type(string path, string text) => Find(path).GetComponent<TMP_InputField>().text = text;

    // An object by its names from the scene's root, as "Form/Days/Toggles/Mon".
    static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        Transform found = SceneManager.roots.First(root => root.name == names[0]).transform;
        foreach (string name in names.Skip(1))
        {
            // First throws when no child has the name, failing the test there. When names repeat,
            // the earliest child wins, whether or not it is active.
            found = Enumerable.Range(0, found.childCount).Select(found.GetChild).First(child => child.gameObject.name == name);
        }
        return found.gameObject;
    }
}
