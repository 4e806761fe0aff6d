using UnityEngine;

public class CameraSwipe : MonoBehaviour
{
	private Vector3 _dragOrigin;
	[SerializeField]
	private float _dragSpeed = -2f;
	private bool _off;
	// Start is called before the first frame update
	void Start()
	{ }

	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_dragOrigin = Input.mousePosition;
			// The origin updates even when panning is off, so a later drag starts from the press
			// point.
			return;
		}
		if (_off) return;
		if (!Input.GetMouseButton(0)) return;

		// The offset is measured from the press point, not the last frame, so holding still keeps
		// moving the camera.
		Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - _dragOrigin);
		Vector3 move = new Vector3(pos.x * _dragSpeed, pos.y * _dragSpeed, 0);

		Camera.main.transform.Translate(move, Space.World);
	}

	public void Off()
	{
		_off = true;
	}

	public void On()
	{
		_off = false;
	}
}
