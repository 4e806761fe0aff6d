/*
 * Lets the player turn mirror objects only while the world is in its setting phase. A click that
 * raycasts onto a Mirror-tagged collider grabs that object, turns off camera swiping and greys its
 * emission. Horizontal mouse movement then spins the object about its z axis. Releasing the button
 * restores the emission and turns swiping back on.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	private GameObject _objectPressed;
	private float _xPressed;
	[SerializeField]
	private World world;
	[SerializeField]
	private Transform halo;
	private string _mirrorTag = "Mirror";
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (world.state == World.WorldState.Setting)
			CheckEvents();
	}

	private void Rotate2()
	{
		Vector3 mousePos = Input.mousePosition;
		mousePos.z = Camera.main.transform.position.y - _objectPressed.transform.position.y;
		Vector3 mousePos3D = Camera.main.ScreenToWorldPoint(mousePos);

		float angle = -Mathf.Atan2(transform.position.z - mousePos3D.z, _objectPressed.transform.position.x - mousePos3D.x) * Mathf.Rad2Deg;
		_objectPressed.transform.rotation = Quaternion.Slerp(_objectPressed.transform.rotation, Quaternion.Euler(0, angle, 0), 8f * Time.deltaTime);
	}

	private void CheckEvents()
	{

		if (Input.GetMouseButtonDown(0))
		{
			Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(raycast, out RaycastHit hit))
			{
				if (hit.collider != null && hit.collider.CompareTag(_mirrorTag))
				{
					Debug.Log("Press");
					GetComponent<CameraSwipe>().Off();
					_xPressed = Input.mousePosition.x;
					_objectPressed = hit.collider.gameObject;
					_objectPressed.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.gray);
				}
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (_objectPressed != null)
			{
				_objectPressed.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.black);
			}

			// This is cleared on every release, even when nothing was grabbed, so swiping is
			// turned back on after any click.
			_objectPressed = null;
			GetComponent<CameraSwipe>().On();
		}
		else if (_objectPressed != null)
		{
			// The turn is the horizontal pixel change since the last frame, in degrees; moving the
			// mouse 15 pixels right turns the mirror 15 degrees about z.
			float x = Input.mousePosition.x - _xPressed;
			_objectPressed.transform.Rotate(0, 0, x);
			_xPressed = Input.mousePosition.x;
		}
	}
}
