using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
	[SerializeField]
	private GameObject _textAnim;
	[SerializeField]
	private float _delay = 2f;

	private bool _ready;
	private float _time;
	// Start is called before the first frame update
	void Start()
	{
		StartCoroutine(Delay());
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds(_delay);
		_textAnim.SetActive(true);
		_ready = true;
	}
	// Update is called once per frame
	void Update()
	{
		// Clicks before the delay ends are ignored.
		if (_ready && Input.GetMouseButtonDown(0))
			SceneManager.LoadScene("MainMenu");
	}
}
