/*
 * Builds each scene from code into the static objects table and drives the player's mouse through
 * Host. Register gives SceneManager one builder per build index. Each builder clears the table
 * first and then fills it with Make, so names always refer to the scene that is loaded now. Make
 * sets position, scale, parent and active state before components are added, and their fields are
 * set by name through AddComponent. Press, Drag and Release change the mouse state and then run
 * frames, and Get, Angle and Y read the table for the play-through and the tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: the scenes built in code with blank placeholders, and the player's mouse.
public static class Scenes
{
	/// <summary>
	/// The key is the object's name. A second Make with the same name replaces the entry.
	/// </summary>
	public static readonly Dictionary<string, GameObject> objects = new();

	// Splash at 0, Level1 to Level6 at 1 to 6, MainMenu at 7. A load drops the last scene's names.
	public static void Register() => SceneManager.SetBuildList(new[] { ("Splash", (Action)Splash) }
		.Concat(Enumerable.Range(1, 6).Select(n => ("Level" + n, (Action)(() => Level(n)))))
		.Append(("MainMenu", MainMenu))
		.Select(scene => (scene.Item1, (Action)(() => { objects.Clear(); scene.Item2(); }))).ToArray());

	/// <summary>
	/// A name missing from the current scene throws KeyNotFoundException. A missing component gives
	/// default.
	/// </summary>
	public static T Get<T>(string name) => objects[name].GetComponent<T>();
	public static string Scene() => SceneManager.GetActiveScene().name;
	public static float Angle(string name) => objects[name].transform.localEulerAngles.z;
	public static float Y(string name) => objects[name].transform.position.y;
	public static Vector3 CameraPosition() => objects["Camera"].transform.position;
	public static float Alpha() => Get<MeshRenderer>("Electron").material.color.a;

	/// <summary>
	/// Three slots match the three particles that Seeded sets. Any slot left unfilled stays at the
	/// origin.
	/// </summary>
	public static Vector3[] Particles(string name)
	{
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[3];
		Get<ParticleSystem>(name).GetParticles(particles);
		return particles.Select(p => p.position).ToArray();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame();
	}

	/// <summary>
	/// Host.Frame latches the held button, so GetMouseButtonDown is true only in this frame.
	/// </summary>
	public static void Press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y);
		Input.mouseHeld = true;
		Host.Frame();
	}

	/// <summary>
	/// The button stays as it is, so every frame run here sees a held mouse at the new point.
	/// </summary>
	public static void Drag(float x, float y, int frames = 1)
	{
		Input.mousePosition = new Vector3(x, y);
		Frames(frames);
	}

	/// <summary>
	/// GetMouseButtonUp is true only in this frame.
	/// </summary>
	public static void Release()
	{
		Input.mouseHeld = false;
		Host.Frame();
	}

	/// <summary>
	/// SetActive runs before any component exists. A component added to a hidden object therefore
	/// gets OnEnable only when the object is later shown.
	/// </summary>
	private static GameObject Make(string name, float x = 0, float y = 0, float width = 1, float height = 1, bool active = true, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y);
		go.transform.localScale = new Vector3(width, height, 1);
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return objects[name] = go;
	}

	private static void Splash()
	{
		// TextAnim starts hidden, and the Splash component receives it through the _textAnim
		// field.
		Make("Splash").AddComponent<Splash>("_textAnim", Make("TextAnim", active: false));
	}

	private static void MainMenu()
	{
		GameObject options = Make("PanelOptions", active: false);
		options.AddComponent<Options>();
		Make("Menu").AddComponent<MainMenuController>("panel_options", options);
		GameObject title = Make("TitleElectron");
		title.AddComponent<Rigidbody>();
		title.AddComponent<ElectronTitle2>("speed", 300f);
		Make("Spinner").AddComponent<rotation>("zRotation", 1f);
		Make("Sparks").AddComponent<randomParticleRotation>("x", true, "z", true);
		// The target is Nucleus at (1, 1).
		Seeded("Cloud").AddComponent<particleAttractorSpherical>("target", Make("Nucleus", 1, 1).transform);
		Seeded("Chain").AddComponent<particleAttractorSelf>();
		// The first three normals face +z and the fourth faces +y. The two submeshes share
		// vertices 1 and 2.
		Mesh mesh = new Mesh { normals = new[] { new Vector3(0, 0, 1), new Vector3(0, 0, 1), new Vector3(0, 0, 1), new Vector3(0, 1, 0) } };
		mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
		mesh.SetTriangles(new[] { 1, 2, 3 }, 1);
		GameObject shell = Make("Shell");
		// MeshCollider gets no mesh here, yet the tests find the filter's own copy on it after
		// load.
		shell.AddComponent<MeshFilter>("sharedMesh", mesh);
		shell.AddComponent<MeshCollider>();
		shell.AddComponent<ReverseNormals>();
	}

	/// <summary>
	/// The three particles sit 2 units from the origin at (2, 0), (0, 2) and (-2, 0).
	/// </summary>
	private static GameObject Seeded(string name)
	{
		GameObject go = Make(name);
		ParticleSystem.Particle[] seed = { new() { position = new Vector3(2, 0) }, new() { position = new Vector3(0, 2) }, new() { position = new Vector3(-2, 0) } };
		go.AddComponent<ParticleSystem>().SetParticles(seed, seed.Length);
		return go;
	}

	// One layout for every level. The stand-in has no bounce, so the electron only flies straight up:
	// Level1's Wall stands across that path below the Finish, the other levels' beside it.
	private static void Level(int n)
	{
		// The MainCamera tag lets Camera.main find this camera. Being 10 units back on z, it maps
		// screen (400, 300) to world x and y of 0.
		GameObject camera = Make("Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		StarCounter counter = camera.AddComponent<StarCounter>("_min", 1, "_mid", 2);
		GameObject start = Make("Start");
		// A 0.2 scale makes the electron a box of ±0.1 around its position.
		GameObject electron = Make("Electron", 0, 0, 0.2f, 0.2f);
		// A mass of 0.1 scales AddForce tenfold: the change in velocity is force × 0.02 / 0.1.
		electron.AddComponent<Rigidbody>("mass", 0.1f);
		electron.AddComponent<MeshRenderer>();
		electron.AddComponent<Collider>();
		Electron el = electron.AddComponent<Electron>("_counter", counter);
		// The lose panel starts shown and the win panel starts hidden.
		GameObject settings = Make("PanelSettings"), lose = Panel("PanelLose", true), win = Panel("PanelWin", false);
		Make("Stars", parent: win).AddComponent<Text>();
		Make("PauseMenu", active: false).AddComponent<PauseMenu>();
		// The electron's starting point is Start's transform at the origin.
		World world = camera.AddComponent<World>("electron", el, "init_electron_pos", start.transform,
			"panel_settings", settings, "panel_lose", lose, "panel_win", win);
		camera.AddComponent<LevelController>("world", world);
		camera.AddComponent<CameraSwipe>();
		camera.AddComponent<CameraElectronObserver>("_el", electron.transform);
		// MirrorA at (0, 3) lies across the electron's upward path. MirrorB at (3, 0) sits beside
		// it, over the Platform.
		Mirror("MirrorA", 0, 3, false);
		// Physics.Step reports only pairs in which at least one side has a Rigidbody. MirrorB's
		// body lets its contact with the Platform be reported.
		Mirror("MirrorB", 3, 0, true).AddComponent<Rigidbody>();
		// A 2 by 0.5 box at (3, -1) spans y from -1.25 to -0.75.
		GameObject platform = Make("Platform", 3, -1, 2, 0.5f);
		platform.AddComponent<Collider>();
		platform.AddComponent<PlatformCollisionEvent>("_starCounter", counter);
		// In Level1 the Wall spans x from -1 to 1, across the path at y 5.25 to 5.75. In the other
		// levels it spans x from 5 to 7, beside the path. As a trigger it reports OnTriggerEnter.
		Make("Wall", n == 1 ? 0 : 6, 5.5f, 2, 0.5f, tag: "Wall").AddComponent<Collider>("isTrigger", true);
		// The Finish spans y from 6.75 to 7.25, so an electron passing the Wall gap reaches it.
		Make("Finish", 0, 7, 2, 0.5f, tag: "Finish").AddComponent<Collider>("isTrigger", true);
	}

	private static GameObject Panel(string name, bool active)
	{
		GameObject panel = Make(name, active: active);
		// The curve rises straight from 0 at time 0 to 1 at time 1. The tests see the title rise
		// 0.02 × 0.5 × 600 = 6 units a frame.
		Make(name + "Title", parent: panel).AddComponent<UIElement>("curve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)), "multiplier", 0.5f, "speed", 1f);
		return panel;
	}

	// MirrorB keeps its 45 degrees: its Proton has disable set.
	private static GameObject Mirror(string name, float x, float y, bool disable)
	{
		// The rotation is set before Proton is added, so Proton's OnEnable and Start find the
		// mirror already at 45 degrees.
		GameObject mirror = Make(name, x, y, tag: "Mirror");
		mirror.transform.rotation = Quaternion.Euler(0, 0, 45);
		mirror.AddComponent<Collider>();
		mirror.AddComponent<MeshRenderer>();
		mirror.AddComponent<Proton>("disable", disable);
		return mirror;
	}
}
