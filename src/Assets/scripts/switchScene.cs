/*
 * Clicking the attached Button stores num, a 1-based task position, under the taskVal pref and
 * loads StatView.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class switchScene : MonoBehaviour
{
    public int num;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(changeScene);
    }
    void changeScene()
    {
        SceneManager.LoadScene("StatView");
        PlayerPrefs.SetInt("taskVal", num);
    }
}
