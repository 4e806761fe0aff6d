/*
 * Handles main menu buttons: it loads scenes by a name built from "Level" plus an index, such as
 * Level3, and shows or hides the options panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private GameObject panel_options;
    public void NewGame()
    {
        SceneManager.LoadSceneAsync("Level1");
    }

    public void SetLevels()
    {
    }

    public void LoadLevel(int index)
    {
        SceneManager.LoadScene("Level" + index);
    }

    public void ActivateOptions(bool _active)
    {
        panel_options.SetActive(_active);
    }
}
