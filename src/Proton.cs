using UnityEngine;

public class Proton : MonoBehaviour
{
	[SerializeField]
	private bool disable;

	// Start is called before the first frame update
	void Start()
	{
		float size = Options.PLATFORM_SIZE;
		print("size: " + size);
		this.transform.localScale = new Vector3(size / 2, size, size);
		if (!disable)
			this.transform.rotation = Quaternion.Euler(0, 0, 0);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
