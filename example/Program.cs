/*
 * Plays the game's scenes one after another through Host, printing each result with Say. Scene
 * loads only queue, so a Host.Frame follows each load to apply it before the next step. The mouse
 * moves by Press, Drag and Release, and each of them runs frames. Button handlers such as
 * ActivateOptions, SetRunning and LevelPause are called directly. The Options statics set in the
 * menu carry on into every level loaded after it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

// A play-through of every job: frames, the mouse at screen points, and the handlers the UI's buttons call.
Register();
// LoadScene only queues build index 0, which is Splash. The Host.Frame that follows builds the
// scene and sends Start.
SceneManager.LoadScene(0);
Host.Frame();
// Screen point (400, 300) is the middle of the 800 by 600 screen. The tests show that a click this
// early, within the splash delay, starts no load.
Press(400, 300);
Release();
Say("click during the splash delay: scene", Scene() + ", text shown " + Shown("TextAnim"));
// The tests show the text appearing by about the 103rd frame after the load, which at 0.02 s a
// frame is about 2 s. These 100 frames, after the three frames above, get past that.
Frames(100);
Say("after the delay: text shown", Shown("TextAnim"));
// This click asks for MainMenu, and the frame run by Release applies the load before Scene() is
// read.
Press(400, 300);
Release();
Say("click: scene", Scene());

MainMenuController menu = Get<MainMenuController>("Menu");
// The tests expect 600 and 3 here once a frame has passed, even when ELECTRON_SPEED held another
// value before.
menu.ActivateOptions(true);
Host.Frame();
Say("options shown", Shown("PanelOptions") + $", speed {Options.ELECTRON_SPEED}, platform size {Options.PLATFORM_SIZE}");
// The tests read 500 and 3.5 for a slider at 0.25. Both are statics, so the Level1 loaded below
// takes them.
Get<Options>("PanelOptions").SetParams(0.25f);
Say("slider at 0.25: speed", $"{Options.ELECTRON_SPEED}, platform size {Options.PLATFORM_SIZE}");
menu.ActivateOptions(false);
Say("options shown", Shown("PanelOptions"));

// Together with the earlier frames in MainMenu this makes about 50 frames, or 1 s. The tests
// expect the spinner's z between 55 and 65 by then.
Frames(49);
Say("title electron's velocity", Get<Rigidbody>("TitleElectron").velocity);
Say("spinner's z after 1 s", Angle("Spinner"));
rotation spinner = Get<rotation>("Spinner");
// Each of the three 10-frame windows shows one state: stopped by clickOff, turning again after
// clickOn, and stopped again once the component is disabled.
spinner.clickOff();
Frames(10);
float afterOff = Angle("Spinner");
spinner.clickOn();
Frames(10);
float afterOn = Angle("Spinner");
spinner.enabled = false;
Frames(10);
Say("spinner's z 10 frames after clickOff, after clickOn, after disabling", $"{afterOff}, {afterOn}, {Angle("Spinner")}");
Say("sparks' random angles", objects["Sparks"].transform.localEulerAngles);
// Hiding and showing the object sends OnEnable again, and the tests expect new random x and z each
// time.
objects["Sparks"].SetActive(false);
objects["Sparks"].SetActive(true);
Say("after another enable", objects["Sparks"].transform.localEulerAngles);
Say("cloud drawn to the nucleus at (1, 1)", string.Join(" ", Particles("Cloud")));
Say("chain drawn each to the next", string.Join(" ", Particles("Chain")));
// Reading mesh makes the filter's own copy, so the shared mesh printed next keeps its first
// normals.
Mesh mesh = Get<MeshFilter>("Shell").mesh;
Say("shell's own mesh: normals", string.Join(" ", mesh.normals) + ", triangles " + string.Join(",", mesh.GetTriangles(0)) + " / " + string.Join(",", mesh.GetTriangles(1)));
Say("shared mesh's normals", string.Join(" ", Get<MeshFilter>("Shell").sharedMesh.normals) + ", collider has the own mesh " + (Get<MeshCollider>("Shell").sharedMesh == mesh));

// NewGame only asks for Level1, and the next frame loads it.
menu.NewGame();
Host.Frame();
Say("New Game: scene", Scene());
// The platform size is 3.5 from the slider here, while the tests' size of 3 gives MirrorA a scale
// of (1.5, 3, 3).
Say("MirrorA scale", objects["MirrorA"].transform.localScale + $", z {Angle("MirrorA")}; MirrorB (disable) z {Angle("MirrorB")}");
// (400, 450) maps to world (0, 3) through the camera at (0, 0, -10), which is MirrorA's position.
Press(400, 450);
Say("press on MirrorA: emission", Get<MeshRenderer>("MirrorA").material.GetColor("_EmissionColor"));
Drag(430, 450);
Say("dragged 30 px: MirrorA's z", Angle("MirrorA"));
Release();
Say("released: emission", Get<MeshRenderer>("MirrorA").material.GetColor("_EmissionColor"));
// (100, 100) maps to world (-6, -4), where there is no collider, so the held drag pans the camera.
// The tests see x fall by 0.2 a frame at this 80 px offset.
Press(100, 100);
Drag(180, 100, 5);
Release();
Say("press off any mirror, held 80 px right for 5 frames: MirrorA's z", Angle("MirrorA") + ", camera " + CameraPosition());

World world = Get<World>("Camera");
// With speed 500 the launch gives a velocity of 500 × 0.02 × 0.02 / 0.1 = 2.0 up, where 0.1 is the
// electron's mass. That is 0.04 units in each 0.02 s step.
world.SetRunning();
Host.Frame();
Say("launch: state", world.state + ", velocity " + Get<Rigidbody>("Electron").velocity + ", settings shown " + Shown("PanelSettings") + ", pan on " + Get<CameraSwipe>("Camera").enabled);
// The tests expect a mirror to ignore this drag while the game is Running.
Press(400, 450);
Drag(500, 450);
Release();
Frames(16);
Say("20 frames in: alpha", Alpha() + ", camera " + CameraPosition() + ", MirrorA's z after a drag while Running " + Angle("MirrorA"));
Frames(20);
Say("after hitting MirrorA: alpha", Alpha() + ", stars so far " + Get<StarCounter>("Camera").StarsNo());
Frames(100);
Say("into Level1's Wall: electron shown", Shown("Electron") + ", velocity " + Get<Rigidbody>("Electron").velocity + ", lose panel shown " + Shown("PanelLose") + ", its title's y " + Y("PanelLoseTitle"));

world.SetRestart();
Host.Frame();
Say("restart: state", world.state + ", electron at " + objects["Electron"].transform.position + " shown " + Shown("Electron") + " alpha " + Alpha()
	+ ", lose panel shown " + Shown("PanelLose") + " title's y " + Y("PanelLoseTitle") + ", settings shown " + Shown("PanelSettings")
	+ ", camera " + CameraPosition() + ", follow on " + Get<CameraElectronObserver>("Camera").enabled + ", pan on " + Get<CameraSwipe>("Camera").enabled);

PauseMenu pause = Get<PauseMenu>("PauseMenu");
world.SetRunning();
Frames(10);
pause.LevelPause();
Frames(10);
// LevelPause sets the time scale to 0, which makes deltaTime 0, so no fixed step runs and the
// electron's y stays where it was.
Say("paused: time scale", Time.timeScale + ", menu shown " + Shown("PauseMenu") + ", electron's y " + Y("Electron"));
pause.LevelContinue();
Frames(10);
Say("continued: time scale", Time.timeScale + ", menu shown " + Shown("PauseMenu") + ", electron's y " + Y("Electron"));
world.SetNextLevel();
Host.Frame();
// From Level1 the next level is Level2.
Say("next level: scene", Scene() + ", stars before launch (MirrorB on the platform counted) " + Get<StarCounter>("Camera").StarsNo());

Get<World>("Camera").SetRunning();
// In Level2 the electron's top, moving 0.04 a step from 0.1, reaches the Finish's lower edge at
// 6.75 on step 167, within these 170 frames.
Frames(170);
Say("into the Finish: electron shown", Shown("Electron") + ", win panel shown " + Shown("PanelWin") + ", its title's y " + Y("PanelWinTitle") + ", " + Get<Text>("Stars").text);

Get<PauseMenu>("PauseMenu").LevelPause();
// The tests expect ToMenu to put the time scale back to 1, which undoes the pause just set.
Get<PauseMenu>("PauseMenu").ToMenu();
Host.Frame();
Say("to the menu: scene", Scene() + ", time scale " + Time.timeScale);
// The tests expect SetNextLevel in Level6, the last level, to leave the scene as Level6.
Get<MainMenuController>("Menu").LoadLevel(6);
Host.Frame();
Get<World>("Camera").SetNextLevel();
Host.Frame();
Say("Level6's next level: scene", Scene());

static void Say(string what, object result) => Console.WriteLine("> " + what + ": " + result);
// This reads activeSelf only, so a child under a hidden parent still counts as shown.
static bool Shown(string name) => objects[name].activeSelf;
