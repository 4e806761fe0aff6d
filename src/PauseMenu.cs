/*
 * Pauses the game by setting time scale to zero and showing this menu, and restores normal time
 * before resuming or going back to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
	private bool _pause;
	public void LevelPause()
	{
		Time.timeScale = 0f;
		this.gameObject.SetActive(true);
	}

	public void LevelContinue()
	{
		Time.timeScale = 1f;
		this.gameObject.SetActive(false);
	}

	public void ToMenu()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene("MainMenu");
	}
}
