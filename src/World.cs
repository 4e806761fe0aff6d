/*
 * Runs one level between two phases. In the setting phase mirrors are adjusted and the camera
 * swipes; in the running phase the electron flies and the camera follows it. Each frame while
 * running, it polls the electron's flags and ends the attempt as a loss or a win, starting the
 * matching panel's animations. SetRestart puts everything back for another try, and SetNextLevel
 * loads the following scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class World : MonoBehaviour
{
    public enum WorldState
    {
        Setting,
        Running,
    }
    [SerializeField]
    private Electron electron;

    private bool IsGameover { get; set; }

    [SerializeField]
    private Transform init_electron_pos;

    [SerializeField]
    private GameObject panel_settings, panel_lose, panel_win;

    public WorldState state;

    // Start is called before the first frame update
    void Start()
    {
        SetRestart();

    }

    // Update is called once per frame
    void Update()
    {
        // IsGameover guards both checks so that a loss or win fires once per attempt; if the
        // electron is both dead and finished in the same frame, only the loss is reported, because
        // SetGameover sets IsGameover first.
        if (state == WorldState.Running && !IsGameover && electron.IsDead)
        {
            SetGameover();
        }

        if (state == WorldState.Running && !IsGameover && electron.IsFinished)
        {
            SetWin();
        }
    }




    private void SetGameover()
    {
        IsGameover = true;
        electron.StopMoving();
        panel_lose.SetActive(true);

        UIElement[] uIElements = panel_lose.GetComponentsInChildren<UIElement>();

        foreach (UIElement element in uIElements)
        {
            element.Launch(false);
        }
    }

    public void SetRestart()
    {
        IsGameover = false;
        electron.SetRestart();
        GetComponent<StarCounter>().ResetCount();
        electron.transform.position = init_electron_pos.position;
        UIElement[] _uIElements = panel_lose.GetComponentsInChildren<UIElement>();
        foreach (UIElement element in _uIElements)
        {
            element.Reset();
        }


        panel_lose.SetActive(false);
        panel_settings.SetActive(true);
        state = WorldState.Setting;
        GetComponent<CameraElectronObserver>().ResetCamera();
        GetComponent<CameraElectronObserver>().enabled = false;
        GetComponent<CameraSwipe>().enabled = true;
    }

    public void SetWin()
    {
        IsGameover = true;
        electron.StopMoving();
        panel_win.SetActive(true);
        UIElement[] _uIElements = panel_win.GetComponentsInChildren<UIElement>();
        foreach (UIElement element in _uIElements)
        {
            element.Launch(false);
        }

        StarCounter counter = GetComponent<StarCounter>();
        panel_win.transform.Find("Stars").GetComponent<Text>().text = "Stars: " + counter.StarsNo().ToString();
    }

    public void SetNextLevel()
    {
        int index = SceneManager.GetActiveScene().buildIndex;
        // The build index is compared with NUM_LEVELS, so with 6 levels a scene at build index 6
        // loads nothing further.
        if (index < Options.NUM_LEVELS)
        {
            SceneManager.LoadScene(index + 1);
        }
    }

    public void SetRunning()
    {
        state = WorldState.Running;
        electron.Launch();
        panel_settings.SetActive(false);
        GetComponent<CameraElectronObserver>().enabled = true;
        GetComponent<CameraSwipe>().enabled = false;
    }


}
