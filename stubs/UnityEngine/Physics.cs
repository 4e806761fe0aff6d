// A plain stand-in for the Unity engine's physics, camera, meshes, materials and particles that src/ calls.
// No physics response and no rendering: bodies move by their velocity, colliders are boxes that report contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// No gravity acts on a body here, while a Unity Rigidbody falls under gravity by default.
/// </summary>
public class Rigidbody : Component
{
	public Vector3 velocity;
	public float mass = 1;
	public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);
}

// A box of the object's position +- localScale / 2.
public class Collider : Component
{
	public bool isTrigger;
	internal Vector3 min => transform.position - transform.localScale * 0.5f;
	internal Vector3 max => transform.position + transform.localScale * 0.5f;

	internal bool Overlaps(Collider other)
	{
		for (int i = 0; i < 3; i++)
			if (min[i] > other.max[i] || other.min[i] > max[i]) return false;
		return true;
	}
}

public class MeshCollider : Collider
{
	public Mesh sharedMesh;
}

public class Collision
{
	public GameObject gameObject { get; internal set; }
}

public struct Ray
{
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit
{
	public Collider collider;
}

public static class Physics
{
	private static HashSet<(Collider, Collider)> _contacts = new();

	public static bool Raycast(Ray ray, out RaycastHit hitInfo)
	{
		hitInfo = default;
		float nearest = float.MaxValue;
		foreach (Collider box in Host.Active<Collider>())
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3 && near <= far; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0)
				{
					if (o < box.min[i] || o > box.max[i]) far = -1;
					continue;
				}
				float t1 = (box.min[i] - o) / d, t2 = (box.max[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near <= far && near < nearest)
			{
				nearest = near;
				hitInfo.collider = box;
			}
		}
		return hitInfo.collider != null;
	}

	// One fixed step: bodies move, then each new contact between a body and another collider is reported to both.
	internal static void Step()
	{
		foreach (Rigidbody body in Host.Active<Rigidbody>()) body.transform.position += body.velocity * 0.02f;
		List<Collider> colliders = Host.Active<Collider>().ToList();
		HashSet<(Collider, Collider)> contacts = new();
		for (int i = 0; i < colliders.Count; i++)
			for (int j = i + 1; j < colliders.Count; j++)
			{
				Collider a = colliders[i], b = colliders[j];
				if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>() || !a.Overlaps(b)) continue;
				contacts.Add((a, b));
				if (_contacts.Contains((a, b))) continue;
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendAll("OnTriggerEnter", b);
					b.gameObject.SendAll("OnTriggerEnter", a);
				}
				else
				{
					a.gameObject.SendAll("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.SendAll("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		_contacts = contacts;
	}
}

// Looks along +z; a screen pixel is a fixed size in the world, centred on the camera.
public class Camera : Behaviour
{
	private const float UnitsPerPixel = 0.02f;
	public bool orthographic;
	public static Camera main => Host.Active<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

	public Ray ScreenPointToRay(Vector3 pos) => new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y)), new Vector3(0, 0, 1));
	public Vector3 ScreenToWorldPoint(Vector3 pos) => transform.position +
		new Vector3((pos.x - Screen.width / 2f) * UnitsPerPixel, (pos.y - Screen.height / 2f) * UnitsPerPixel, pos.z);
	public Vector3 ScreenToViewportPoint(Vector3 pos) => new Vector3(pos.x / Screen.width, pos.y / Screen.height, pos.z);
}

public class Material : Object
{
	private readonly Dictionary<string, Color> _colors = new();
	public Color color = new Color(1, 1, 1, 1);
	public void SetColor(string name, Color value) => _colors[name] = value;
	public Color GetColor(string name) => _colors.GetValueOrDefault(name);
}

public class MeshRenderer : Component
{
	public Material material = new Material();
}

public class Mesh : Object
{
	private readonly List<int[]> _triangles = new();
	/// <summary>
	/// normals hands out the mesh's own array, so writing into it changes the mesh, where Unity's
	/// getter returns a copy.
	/// </summary>
	public Vector3[] normals;
	public int subMeshCount => _triangles.Count;
	public int[] GetTriangles(int submesh) => (int[])_triangles[submesh].Clone();

	public void SetTriangles(int[] triangles, int submesh)
	{
		while (_triangles.Count <= submesh) _triangles.Add(null);
		_triangles[submesh] = (int[])triangles.Clone();
	}

	internal Mesh Copy()
	{
		Mesh copy = new Mesh { normals = (Vector3[])normals.Clone() };
		for (int i = 0; i < subMeshCount; i++) copy.SetTriangles(_triangles[i], i);
		return copy;
	}
}

public class MeshFilter : Component
{
	private Mesh _mesh;
	public Mesh sharedMesh;
	/// <summary>
	/// The copy stays in a separate field and sharedMesh still gives the original, whereas Unity's
	/// mesh getter also makes the copy the filter's sharedMesh.
	/// </summary>
	public Mesh mesh => _mesh ??= sharedMesh.Copy();
}

// Holds the particles that the host or a script sets; it emits and simulates none.
public class ParticleSystem : Component
{
	public struct Particle { public Vector3 position; }
	public struct MainModule { public int maxParticles; }
	private Particle[] _particles = new Particle[0];
	public MainModule main = new MainModule { maxParticles = 100 };

	public int GetParticles(Particle[] particles)
	{
		int count = Math.Min(particles.Length, _particles.Length);
		Array.Copy(_particles, particles, count);
		return count;
	}

	public void SetParticles(Particle[] particles, int size) => _particles = particles.Take(size).ToArray();
}
