// The host's part: loads the App scene, then completes each pending load, prints the screen and
// takes one command: click N, toggle N or type N TEXT. End of input ends it.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene("App");
while (true)
{
    // Here a load asked for by the last click takes effect, after all of that click's listeners
    // have returned.
    SceneManager.CompleteLoad();
    List<Component> controls = new List<Component>();
    Console.WriteLine($"== {SceneManager.sceneName} ==");
    foreach (GameObject root in SceneManager.roots)
    {
        Print(root.transform, "", controls);
    }
    Console.Write("> ");
    string line = Console.ReadLine();
    if (line == null)
    {
        break;
    }
    // At most three parts, so the text of "type 3 go for a run" keeps its spaces.
    string[] words = line.Trim().Split(' ', 3);
    // Numbers are 1-based and index this screen's controls; a bad number or the wrong kind of
    // control leaves the command ignored.
    Component control = words.Length > 1 && int.TryParse(words[1], out int n) && n >= 1 && n <= controls.Count ? controls[n - 1] : null;
    if (words[0] == "click" && control is Button button)
    {
        button.onClick.Invoke();
    }
    else if (words[0] == "toggle" && control is Toggle toggle)
    {
        toggle.isOn = !toggle.isOn;
    }
    else if (words[0] == "type" && control is TMP_InputField field)
    {
        field.text = words.Length > 2 ? words[2] : "";
    }
}

// An active object and its children, indented; each control numbered, with what it shows.
static void Print(Transform transform, string indent, List<Component> controls)
{
    GameObject shown = transform.gameObject;
    // A hidden object's children are skipped too and take no number.
    if (!shown.activeSelf)
    {
        return;
    }
    string line = indent + shown.name;
    Component control = (Component)shown.GetComponent<Button>() ?? (Component)shown.GetComponent<Toggle>() ?? shown.GetComponent<TMP_InputField>();
    if (control != null)
    {
        controls.Add(control);
        line += $" [{controls.Count}]";
    }
    if (control is Toggle toggle)
    {
        line += toggle.isOn ? " on" : " off";
    }
    if (control is TMP_InputField field)
    {
        // its Text Area only shows the same
        Console.WriteLine($"{line}: \"{field.text}\"");
        return;
    }
    if (shown.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
    {
        line += ": " + text.text;
    }
    Console.WriteLine(line);
    for (int i = 0; i < transform.childCount; i++)
    {
        Print(transform.GetChild(i), indent + "  ", controls);
    }
}
