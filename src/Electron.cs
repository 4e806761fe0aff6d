/*
 * Drives the player's ball. Launch pushes it upward and starts fading its material alpha on each
 * physics step. Touching any collider restores full alpha and counts a hit on the star counter.
 * Wall and finish triggers set flags that World polls each frame. IsDead is also set when the fade
 * runs out, and SetRestart returns all of this state for another attempt.
 */
using UnityEngine;

public class Electron : MonoBehaviour
{
	[SerializeField]
	private StarCounter _counter;
	public bool IsDead { get; set; }

	public bool IsFinished { get; set; }
	private float speed;
	private Rigidbody rb;
	private Material material;

	private float max_life_time;
	private float delta_alpha;

	private bool is_launched;

	private float fixed_delta = 0.02f;

	// Start is called before the first frame update
	void Start()
	{
		rb = GetComponent<Rigidbody>();
		material = GetComponent<MeshRenderer>().material;
		speed = Options.ELECTRON_SPEED;
		max_life_time = Options.ELECTRON_LIFETIME;
		IsDead = false;
		IsFinished = false;
		is_launched = false;
		// This is the alpha lost per FixedUpdate, so a full fade takes about max_life_time seconds
		// at 0.02 s steps; for example, 0.02 / 3.9 ≈ 0.0051 per step.
		delta_alpha = fixed_delta / max_life_time;
	}

	// Update is called once per frame
	void Update()
	{

	}

	private void FixedUpdate()
	{
		if (is_launched)
			UpdateDisappearing();
	}

	private void UpdateDisappearing()
	{


		// Fading stops once alpha falls below two steps, so the subtraction never takes alpha
		// below zero.
		if (material.color.a < 2 * delta_alpha)
		{
			IsDead = true;
		}
		else
		{
			material.color -= new Color(0, 0, 0, delta_alpha);
		}
	}

	public void Launch()
	{
		is_launched = true;
		Vector3 dir = new Vector3(0, 200).normalized * speed * Time.deltaTime;

		rb.AddForce(dir);
	}

	private void OnCollisionEnter(Collision col)
	{
		ResetAlpha();
		_counter.PlatformCol();
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Wall"))
		{
			IsDead = true;
			// The fade is made five times faster after a wall or finish is reached.
			delta_alpha *= 5;
		}

		if (col.CompareTag("Finish"))
		{
			IsFinished = true;
			delta_alpha *= 5;
		}
	}

	public void StopMoving()
	{
		rb.velocity = Vector3.zero;
		gameObject.SetActive(false);
	}

	private void ResetAlpha()
	{
		print("mater: " + (material == null));
		Color color = material.color;
		color.a = 1f;
		material.color = color;
	}

	public void SetRestart()
	{
		IsDead = false;
		IsFinished = false;
		is_launched = false;
		ResetAlpha();
		this.gameObject.SetActive(true);
		delta_alpha = fixed_delta / max_life_time;
	}
}
