/*
 * Adds a task button to the on-screen list when the prompt is submitted, and shows or hides that
 * prompt when the add button is clicked. The container height and the new button's number both
 * come from the list held by the saveTask component on list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AddTasks : MonoBehaviour
{
    public GameObject container;
    public GameObject taskPrefab;
    public Button addButton;
    public Button submitButton;
    public GameObject taskPrompt;
    public GameObject list;
    public int tasks;

    void Awake()
    {
        submitButton.onClick.AddListener(submitTask);
    }
    
    void Start()
    {   
        addButton.onClick.AddListener(addTask);
    }

    void addTask()
    {
        taskPrompt.SetActive(!taskPrompt.activeSelf);
    }

    void submitTask()
    {
        tasks++;
        // The height is Count rows of 200 plus 20 spacing each: for 4 saved tasks that is 4*200 +
        // 4*20 = 880, with a fixed width of 959.
        container.GetComponent<RectTransform>().sizeDelta = new Vector2(959 , (list.GetComponent<saveTask>().save.data.Count * 200) + (list.GetComponent<saveTask>().save.data.Count* 20));
        GameObject newTask = Instantiate(taskPrefab);
        newTask.transform.parent = container.transform; // instantiate instance into container child

        TextMeshProUGUI taskText = newTask.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        // The name is read from displayed text three levels down in the prompt: its first child,
        // that child's first child, then the third child of that.
        TextMeshProUGUI taskPromptText = taskPrompt.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).GetComponent<TextMeshProUGUI>();
        Debug.Log(taskPromptText.text);
        taskText.text = taskPromptText.text; // change text
        // Task numbers are 1-based positions in the saved list, so Count+1 is the slot just past
        // the current last task; switchScene passes it on to the detail scene.
        newTask.GetComponent<switchScene>().num = list.GetComponent<saveTask>().save.data.Count+1;
        // Toggling again hides the prompt that addTask opened.
        taskPrompt.SetActive(!taskPrompt.activeSelf);
    }
}
