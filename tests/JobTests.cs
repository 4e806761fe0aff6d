/*
 * Checks each job's behaviour by loading scenes through Scenes, running frames and reading objects
 * back. Everything here lives in static engine state, so each test's constructor calls Register
 * again and resets the time scale, the mouse and the Options statics. Load queues a scene and runs
 * one frame to apply it. Later frames move bodies by 0.02 × velocity each, so most expected values
 * are frame counts traced against the layout that Scenes builds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

// One class, so the tests run one at a time on the engine's static state.
public class JobTests
{
	/// <summary>
	/// An alpha drop of 0.02 s out of 3.9 s for each frame, so a full fade takes 3.9 / 0.02 = 195
	/// frames.
	/// </summary>
	private const float Fade = 0.02f / 3.9f;

	/// <summary>
	/// xUnit builds a new instance for each test, so these resets run before every test.
	/// </summary>
	public JobTests()
	{
		Register();
		Time.timeScale = 1;
		Input.mouseHeld = false;
		Options.ELECTRON_SPEED = 600;
		Options.PLATFORM_SIZE = 3;
	}

	/// <summary>
	/// Splash and MainMenu have no Camera entry, so for them this returns null.
	/// </summary>
	private static World Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Host.Frame();
		return objects.TryGetValue("Camera", out GameObject camera) ? camera.GetComponent<World>() : null;
	}

	[Fact]
	public void SplashIgnoresClicksDuringItsDelayThenLoadsTheMainMenu()
	{
		// The load frame, 90 frames and Press and Release add up to 93 frames with no load. The
		// text shows by the 103rd.
		Load("Splash");
		Frames(90);
		Press(400, 300);
		Release();
		Assert.Equal("Splash", Scene());
		Assert.False(objects["TextAnim"].activeSelf);
		Frames(10);
		Assert.True(objects["TextAnim"].activeSelf);
		Press(400, 300);
		Release();
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void MainMenuLoadsLevelsAndShowsOptions()
	{
		Load("MainMenu");
		MainMenuController menu = Get<MainMenuController>("Menu");
		menu.ActivateOptions(true);
		Assert.True(objects["PanelOptions"].activeSelf);
		menu.ActivateOptions(false);
		Assert.False(objects["PanelOptions"].activeSelf);
		menu.NewGame();
		Host.Frame();
		Assert.Equal("Level1", Scene());
		Load("MainMenu");
		// LoadLevel only queues the load, and the following frame applies Level4.
		Get<MainMenuController>("Menu").LoadLevel(4);
		Host.Frame();
		Assert.Equal("Level4", Scene());
	}

	[Fact]
	public void OptionsSetTheSpeedAndSizeThatALaterLevelTakes()
	{
		// A value of 1 shows that opening the options panel sets the speed back to 600.
		Options.ELECTRON_SPEED = 1;
		Load("MainMenu");
		Get<MainMenuController>("Menu").ActivateOptions(true);
		Host.Frame();
		Assert.Equal((600f, 3f), (Options.ELECTRON_SPEED, Options.PLATFORM_SIZE));
		Get<Options>("PanelOptions").SetParams(0.25f);
		Assert.Equal((500f, 3.5f), (Options.ELECTRON_SPEED, Options.PLATFORM_SIZE));
		Load("Level1").SetRunning();
		// This is read straight after SetRunning, before any frame: 500 × 0.02 × 0.02 / 0.1 = 2.0.
		Assert.Equal(500 * 0.02f * 0.02f / 0.1f, Get<Rigidbody>("Electron").velocity.y, 4);
	}

	[Fact]
	public void AHeldMirrorTurnsOneDegreePerPixelWithoutPanning()
	{
		Load("Level1");
		Material material = Get<MeshRenderer>("MirrorA").material;
		// (400, 450) maps to world (0, 3), which is on MirrorA.
		Press(400, 450);
		Assert.Equal(Color.gray, material.GetColor("_EmissionColor"));
		Drag(430, 450);
		// Moving from 30 px right back to 20 px right gives 20 degrees, so the angle follows the
		// current offset from the press point and does not add up.
		Drag(420, 450, 3);
		Assert.Equal(20f, Angle("MirrorA"), 3);
		// The camera stays at its load position while a mirror is held.
		Assert.Equal(new Vector3(0, 0, -10), CameraPosition());
		Release();
		Assert.Equal(Color.black, material.GetColor("_EmissionColor"));
		// (400, 300) maps to the Electron at the origin. Dragging from there turns neither the
		// electron nor MirrorA.
		Press(400, 300);
		Drag(440, 300);
		Assert.Equal(20f, Angle("MirrorA"), 3);
		Assert.Equal(0f, Angle("Electron"));
	}

	[Fact]
	public void MirrorsIgnoreInputWhileRunning()
	{
		Load("Level1").SetRunning();
		Press(400, 450);
		Drag(440, 450);
		Release();
		Assert.Equal(0f, Angle("MirrorA"));
		// No colour was ever set, so GetColor gives default, (0, 0, 0, 0).
		Assert.Equal(default, Get<MeshRenderer>("MirrorA").material.GetColor("_EmissionColor"));
	}

	[Fact]
	public void AHeldDragPansTheCameraUntilOff()
	{
		Load("Level1");
		CameraSwipe swipe = Get<CameraSwipe>("Camera");
		// (100, 100) maps to world (-6, -4), where no collider lies. Two frames held 80 px right
		// move the camera to x = -0.4, that is 0.2 a frame.
		Press(100, 100);
		Drag(180, 100, 2);
		Assert.Equal(-0.4f, CameraPosition().x, 4);
		swipe.Off();
		Frames(2);
		Assert.Equal(-0.4f, CameraPosition().x, 4);
		swipe.On();
		Host.Frame();
		// After On, one more frame at the same offset adds another 0.2.
		Assert.Equal(-0.6f, CameraPosition().x, 4);
	}

	[Fact]
	public void LaunchSendsTheElectronUpWithTheCameraFollowing()
	{
		World world = Load("Level1");
		world.SetRunning();
		Frames(10);
		Assert.Equal(World.WorldState.Running, world.state);
		Vector3 velocity = Get<Rigidbody>("Electron").velocity;
		Assert.Equal(0f, velocity.x);
		// 600 × 0.02 × 0.02 / 0.1 = 2.4, straight up.
		Assert.Equal(2.4f, velocity.y, 4);
		Assert.False(objects["PanelSettings"].activeSelf);
		Assert.False(Get<CameraSwipe>("Camera").enabled);
		Vector3 electron = objects["Electron"].transform.position;
		Assert.Equal(new Vector3(electron.x, electron.y, -10), CameraPosition());
	}

	[Fact]
	public void TheElectronFadesAHitRestoresItAWallKillsAndTheFinishFinishes()
	{
		Load("Level1").SetRunning();
		Frames(10);
		// 1 - 10 × Fade is about 0.9487.
		Assert.Equal(1 - 10 * Fade, Alpha(), 4);
		Frames(30);
		// At 0.048 a step, the electron's top reaches MirrorA's lower edge at 3 - 1.5 = 1.5 on
		// step 30. The alpha after frame 40 matches a restore at that hit followed by ten more
		// frames of fade.
		Assert.Equal(1 - 10 * Fade, Alpha(), 4);
		Assert.Equal(2, Get<StarCounter>("Camera").StarsNo());
		Frames(80);
		// The top reaches the Wall at 5.25 on step 108, within the 120 frames run so far.
		Assert.True(Get<Electron>("Electron").IsDead);
		Load("Level2").SetRunning();
		Frames(140);
		// In Level2 the Wall stands aside, and the Finish at 6.75 is reached on step 139.
		Assert.True(Get<Electron>("Electron").IsFinished);

		// With speed 0 the electron stays put. It is alive at 190 frames and dead by 200, around
		// the 195 frames a full fade takes.
		Options.ELECTRON_SPEED = 0;
		Load("Level1").SetRunning();
		Frames(190);
		Assert.False(Get<Electron>("Electron").IsDead);
		Frames(10);
		Assert.True(Get<Electron>("Electron").IsDead);
		Assert.True(Alpha() > 0);
	}

	[Fact]
	public void ALossHidesTheElectronAndRaisesTheLosePanel()
	{
		Load("Level1").SetRunning();
		// The Wall is hit on step 108, so by 120 the loss has been handled.
		Frames(120);
		Assert.False(objects["Electron"].activeSelf);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Electron").velocity);
		Assert.True(objects["PanelLose"].activeSelf);
		float y = Y("PanelLoseTitle");
		Frames(5);
		// 5 frames × 0.02 × 0.5 × 600 = 30 units of rise.
		Assert.Equal(y + 5 * 0.02f * 0.5f * Screen.height, Y("PanelLoseTitle"), 2);
	}

	[Fact]
	public void ALossInTheSameFrameBlocksTheWin()
	{
		Load("Level1").SetRunning();
		// Both flags are set before the same frame, and the lose panel takes precedence.
		Get<Electron>("Electron").IsDead = true;
		Get<Electron>("Electron").IsFinished = true;
		Host.Frame();
		Assert.True(objects["PanelLose"].activeSelf);
		Assert.False(objects["PanelWin"].activeSelf);
	}

	[Fact]
	public void AWinShowsTheStarsForTheHitsIncludingAMirrorOnAPlatform()
	{
		World world = Load("Level2");
		world.SetRunning();
		Frames(150);
		Assert.False(objects["Electron"].activeSelf);
		Assert.True(objects["PanelWin"].activeSelf);
		Assert.True(Y("PanelWinTitle") > 0);
		// Three stars minus the one MirrorA's hit costs leaves two.
		Assert.Equal("Stars: 2", Get<Text>("Stars").text);
		world.SetRestart();
		// SetRunning straight after SetRestart, with one frame between them and the check, shows
		// the electron again.
		world.SetRunning();
		Host.Frame();
		Assert.True(objects["Electron"].activeSelf);
	}

	[Fact]
	public void StarsFallPastMinAndMidAndRestartClearsTheCount()
	{
		World world = Load("Level1");
		StarCounter counter = Get<StarCounter>("Camera");
		Assert.Equal(3, counter.StarsNo());
		counter.PlatformCol();
		Assert.Equal(2, counter.StarsNo());
		counter.PlatformCol();
		Assert.Equal(1, counter.StarsNo());
		world.SetRestart();
		// SetRestart brings the count back to 3 at once, with no frame needed.
		Assert.Equal(3, counter.StarsNo());
		counter.PlatformCol();
		counter.enabled = false;
		counter.enabled = true;
		// The count falls to 2, and re-enabling the component restores 3.
		Assert.Equal(3, counter.StarsNo());
	}

	[Fact]
	public void RestartPutsTheLevelBackAsAtLaunch()
	{
		World world = Load("Level1");
		// The camera is panned before launch, and restart returns it to this panned pose, not to
		// the load position.
		Press(100, 100);
		Drag(180, 100);
		Release();
		Vector3 pose = CameraPosition();
		world.SetRunning();
		Frames(120);
		world.SetRestart();
		Host.Frame();
		Assert.Equal(World.WorldState.Setting, world.state);
		Assert.True(objects["Electron"].activeSelf);
		Assert.Equal(Vector3.zero, objects["Electron"].transform.position);
		Assert.Equal(1f, Alpha());
		Assert.Equal(0f, Y("PanelLoseTitle"));
		Assert.False(objects["PanelLose"].activeSelf);
		Assert.True(objects["PanelSettings"].activeSelf);
		Assert.Equal(pose, CameraPosition());
		Assert.False(Get<CameraElectronObserver>("Camera").enabled);
		Assert.True(Get<CameraSwipe>("Camera").enabled);
		world.SetRunning();
		Host.Frame();
		// Restart sets the alpha back to 1, so one frame after relaunch it is down by exactly one
		// Fade.
		Assert.Equal(1 - Fade, Alpha(), 4);
	}

	[Fact]
	public void NextLevelLoadsTheFollowingOneButNotPastTheLast()
	{
		Load("Level1").SetNextLevel();
		Host.Frame();
		Assert.Equal("Level2", Scene());
		// Level6 has no next level. The scene stays Level6 even though MainMenu follows it at
		// build index 7.
		Load("Level6").SetNextLevel();
		Host.Frame();
		Assert.Equal("Level6", Scene());
	}

	[Fact]
	public void PauseFreezesTimeAndTheMenuLeavesItRunning()
	{
		Load("Level1").SetRunning();
		PauseMenu pause = Get<PauseMenu>("PauseMenu");
		pause.LevelPause();
		float y = Y("Electron");
		// A time scale of 0 gives a deltaTime of 0, so no fixed step runs and the electron cannot
		// move.
		Frames(5);
		Assert.Equal(y, Y("Electron"));
		Assert.True(objects["PauseMenu"].activeSelf);
		pause.LevelContinue();
		Host.Frame();
		Assert.True(Y("Electron") > y);
		Assert.False(objects["PauseMenu"].activeSelf);
		pause.LevelPause();
		// ToMenu is called while paused, and the time scale must come back to 1 for the menu to
		// run.
		pause.ToMenu();
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void PlatformsTakeTheSizeAndLoseTheirTurnUnlessDisabled()
	{
		Load("Level1");
		// A platform size of 3 gives the scale (1.5, 3, 3). MirrorA's 45 degrees are reset to 0,
		// while MirrorB, whose Proton has disable set, keeps them.
		Assert.Equal(new Vector3(1.5f, 3, 3), objects["MirrorA"].transform.localScale);
		Assert.Equal(Vector3.zero, objects["MirrorA"].transform.localEulerAngles);
		Assert.Equal(45f, objects["MirrorB"].transform.localEulerAngles.z);
	}

	[Fact]
	public void TheSpinnerTurnsAbout60TimesASecondUntilStopped()
	{
		Load("MainMenu");
		rotation spinner = Get<rotation>("Spinner");
		// With the load frame, 49 frames make 50 frames, or 1 s, for about one degree each.
		Frames(49);
		Assert.InRange(Angle("Spinner"), 55, 65);
		spinner.clickOff();
		float z = Angle("Spinner");
		Frames(5);
		Assert.Equal(z, Angle("Spinner"));
		spinner.clickOn();
		Frames(5);
		Assert.True(Angle("Spinner") > z);
		spinner.enabled = false;
		z = Angle("Spinner");
		Frames(5);
		Assert.Equal(z, Angle("Spinner"));
	}

	[Fact]
	public void EachEnableAddsARandomAngleOnTheChosenAxes()
	{
		Load("MainMenu");
		Vector3 first = objects["Sparks"].transform.localEulerAngles;
		objects["Sparks"].SetActive(false);
		objects["Sparks"].SetActive(true);
		Vector3 second = objects["Sparks"].transform.localEulerAngles;
		// Each enable adds a new random turn on x and z, which are the axes the Sparks component
		// was given.
		Assert.True(first.x > 0 && first.z > 0 && second.x != first.x && second.z != first.z);
		Assert.Equal(0f, second.y);
	}

	[Fact]
	public void TheTitleElectronIsPushedUpAndRight()
	{
		Load("MainMenu");
		Vector3 velocity = Get<Rigidbody>("TitleElectron").velocity;
		Assert.True(velocity.x >= 0 && velocity.y >= 0);
		// 300 × 0.02 × 0.02 = 0.12, with neither component negative.
		Assert.Equal(300 * 0.02f * 0.02f, velocity.magnitude, 4);
	}

	[Fact]
	public void AttractorsDrawParticlesToTheTargetOrTheNextParticle()
	{
		Load("MainMenu");
		Vector3[] cloud = Particles("Cloud"), chain = Particles("Chain");
		Frames(5);
		Vector3 target = objects["Nucleus"].transform.position;
		// Every cloud particle started 2 units from the origin and must end up closer to (1, 1)
		// after 5 frames.
		Assert.All(cloud.Zip(Particles("Cloud")), p => Assert.True((p.Second - target).magnitude < (p.First - target).magnitude));
		Vector3[] moved = Particles("Chain");
		Assert.True((moved[0] - moved[1]).magnitude < (chain[0] - chain[1]).magnitude);
		// The first particle moves toward the second, while the last has no next particle and
		// stays where it was.
		Assert.Equal(chain[2], moved[2]);
	}

	[Fact]
	public void ReverseNormalsTurnsItsOwnMeshInsideOut()
	{
		Load("MainMenu");
		MeshFilter filter = Get<MeshFilter>("Shell");
		Assert.Equal(new Vector3(0, 0, -1), filter.mesh.normals[0]);
		// Reversing swaps the first two indices of each triangle: (0, 1, 2) becomes (1, 0, 2) and
		// (1, 2, 3) becomes (2, 1, 3). The normals are negated.
		Assert.Equal(new[] { 1, 0, 2 }, filter.mesh.GetTriangles(0));
		Assert.Equal(new[] { 2, 1, 3 }, filter.mesh.GetTriangles(1));
		Assert.Equal(new Vector3(0, 0, 1), filter.sharedMesh.normals[0]);
		Assert.Equal(new[] { 0, 1, 2 }, filter.sharedMesh.GetTriangles(0));
		Assert.Same(filter.mesh, Get<MeshCollider>("Shell").sharedMesh);
	}
}
