/*
 * Exercises the HUD behaviours in small per-test scenes. guiHudStatesUpdater turns WorldControl
 * flags and the camera and cursor positions into its GUIText lines. messageDisplayer gathers
 * broadcast lines and expires them. The 2D mouseCursor and the 3D mouseCursor3D follow the mouse,
 * step through transition textures and write a cursor state back into WorldControl. Each test sets
 * fields directly, feeds input through Engine and advances frames with Run, and the expected
 * numbers assume a 0.02 s frame: 150 frames make the 3-second message lifetime. Cursor3D is the
 * shared setup for the 3D cursor tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The HUD: its state lines, the message list and the 2D and 3D mouse cursors.
public class HudTests : SceneTest
{
	// The 3D cursor under its root with its info text and background, World Control held and the
	// mouse at the screen centre.
	static mouseCursor3D Cursor3D(out WorldControl world)
	{
		MainCamera();
		world = Make<WorldControl>("World Control");
		// Disabled so its own updates stay off and the flags each test sets keep their values
		// while the cursor reads and writes them.
		world.enabled = false;
		mouseCursor3D cursor = Make<mouseCursor3D>("Cursor", typeof(MeshRenderer), typeof(AudioSource));
		// The cursor needs a parent because the 3D cursor places and turns its parent; the dragger
		// test checks the root's position and facing.
		cursor.transform.parent = new GameObject("Cursor Root").transform;
		// This is a default that points at itself. The dragger test replaces it with a separate
		// target.
		cursor.lookAtTarget = cursor.transform;
		cursor.infoTextObj = Make<TextMesh>("Info Text").gameObject;
		cursor.infoTextBG = new GameObject("Info Background");
		// Colliders the tests create at their default place are hit through this position. Moving
		// the mouse to (100, 100) is how the tests leave them.
		Engine.mousePosition = new Vector3(512, 384, 0);
		return cursor;
	}

	[Fact]
	public void guiHudStatesUpdater_WritesTheHudLinesFromCameraCursorAndWorld()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		// A chained assignment sets all three flags true. This makes SIM read RUNNING and lets the
		// cursor state through as GO, since camera control and pulling are both on.
		w.worldActive = w.cameraCtrlEnabled = w.playerIsPullingStrings = true;
		w.cursorState = "DRG";
		// 42.1 is expected to show as 43, so this line does not round to the nearest whole number.
		w.worldBalance = 42.1f;
		// Only dockings 1 and 4 are linked. The WCS line lists the five slots in order as 1 0 0 1
		// 0.
		w.docking1ConnectedTo = w.docking4ConnectedTo = new GameObject("Docking");
		// The counts 1 to 5 come back in spawner order on the ICC line.
		w.spawner1ConnectedStrings = 1; w.spawner2ConnectedStrings = 2; w.spawner3ConnectedStrings = 3;
		w.spawner4ConnectedStrings = 4; w.spawner5ConnectedStrings = 5;
		guiHudStatesUpdater hud = Make<guiHudStatesUpdater>("HUD");
		GameObject g = hud.gameObject;
		// Each HUD line is a separate GUIText on one object. All nine are assigned before the
		// first frame runs.
		hud.vic = g.AddComponent<GUIText>(); hud.sic = g.AddComponent<GUIText>(); hud.simStatus = g.AddComponent<GUIText>();
		hud.sis = g.AddComponent<GUIText>(); hud.crs = g.AddComponent<GUIText>(); hud.swb = g.AddComponent<GUIText>();
		hud.wcs = g.AddComponent<GUIText>(); hud.icc = g.AddComponent<GUIText>(); hud.dateTime = g.AddComponent<GUIText>();
		hud.mainCamera = new GameObject("Camera").transform;
		// The VIC line prints each component with two decimals, so 1.234 becomes 1.23.
		hud.mainCamera.position = new Vector3(1.234f, -2, 3.5f);
		hud.Cursor = new GameObject("Cursor").transform;
		hud.Cursor.position = new Vector3(0.5f, -1.1f, 2);
		Run(1);
		Assert.Equal("VIC: 1.23  -2.00  3.50", hud.vic.text);
		Assert.Equal("SIC: 2  4  6", hud.sic.text);
		Assert.Equal("SIM: RUNNING", hud.simStatus.text);
		Assert.Equal("SIS: DRG", hud.sis.text);
		Assert.Equal("CRS: GO", hud.crs.text);
		Assert.Equal("SWB: 43", hud.swb.text);
		Assert.Equal("WCS: 1 0 0 1 0", hud.wcs.text);
		Assert.Equal("ICC: 1 2 3 4 5", hud.icc.text);
		// Only the start of this line is compared.
		Assert.StartsWith("19.NOV.2022 ", hud.dateTime.text);
	}

	[Fact]
	public void messageDisplayer_DisplayMessageAddsALineToItsText()
	{
		GUIText text = Make<GUIText>("Messages", typeof(messageDisplayer));
		// BroadcastMessage reaches DisplayMessage on the same object. Each message is appended
		// with its own trailing newline, in arrival order.
		text.gameObject.BroadcastMessage("DisplayMessage", "Docking 1 connected");
		text.gameObject.BroadcastMessage("DisplayMessage", "Balance 25%");
		Assert.Equal("Docking 1 connected\nBalance 25%\n", text.text);
	}

	[Fact]
	public void lookAt_TurnsToFaceItsTargetEveryFrame()
	{
		lookAt look = Make<lookAt>("Arrow");
		look.transform.position = new Vector3(1, 0, 0);
		look.lookAtTarget = new GameObject("Target").transform;
		// Two targets on opposite sides show that the object re-aims on every frame, not only once
		// at start.
		foreach (Vector3 p in new[] { new Vector3(3, 4, 5), new Vector3(-2, 1, -6) })
		{
			look.lookAtTarget.position = p;
			Run(1);
			// Compares the object's forward axis in world space with the unit vector from it to
			// the target.
			Assert.Equal((p - look.transform.position).normalized, look.transform.TransformDirection(Vector3.forward));
		}
	}

	[Fact]
	public void mouseCursor_FollowsTheMouseInScreenFractionsAndKeepsTestthingOnTheRay()
	{
		MainCamera();
		// The cursor gets an object named World Control. An empty one is enough for these tests.
		new GameObject("World Control");
		GUITexture tex = Make<GUITexture>("Cursor", typeof(mouseCursor));
		mouseCursor cursor = tex.GetComponent<mouseCursor>();
		cursor.testthing = new GameObject("Test Thing");
		// This first frame runs at the starting mouse position, so the next position counts as a
		// move.
		Run(1);
		Engine.mousePosition = new Vector3(256, 576, 0);
		Run(1);
		// The screen centre is (512, 384), so (256, 576) gives (0.25, 0.75). The texture is placed
		// in screen fractions.
		Assert.Equal(new Vector3(0.25f, 0.75f, 0), tex.transform.position);
		Ray ray = Camera.main.ScreenPointToRay(Engine.mousePosition);
		// testthing sits exactly one unit along the camera ray through the mouse.
		Assert.Equal(ray.origin + ray.direction, cursor.testthing.transform.position);
	}

	[Fact]
	public void mouseCursor3D_DraggerSetsDRGNothingSetsGOWithTheTextureAnimatedAndStaysOnTheRay()
	{
		mouseCursor3D cursor = Cursor3D(out WorldControl w);
		Transform root = cursor.transform.parent;
		cursor.lookAtTarget = new GameObject("Look Target").transform;
		cursor.cursorNormal = new Texture(); cursor.cursorDragging = new Texture(); cursor.curTransitionAnim02 = new Texture();
		// A collider named StringTargetDragger under the centred mouse is what makes the cursor
		// report DRG.
		Make<Collider>("StringTargetDragger");
		// Two frames set the state and show the first transition frame, not yet the dragging
		// texture.
		Run(2);
		Assert.Equal("DRG", w.cursorState);
		Assert.Same(cursor.curTransitionAnim02, cursor.renderer.material.mainTexture);
		// 100 more frames (2 s) finish the transition on the dragging texture.
		Run(100);
		Assert.Same(cursor.cursorDragging, cursor.renderer.material.mainTexture);
		// Moving off the collider brings back GO and the normal texture.
		Engine.mousePosition = new Vector3(100, 100, 0);
		Run(100);
		Assert.Equal("GO", w.cursorState);
		Assert.Same(cursor.cursorNormal, cursor.renderer.material.mainTexture);
		Ray ray = Camera.main.ScreenPointToRay(Engine.mousePosition);
		// The root is placed 0.1 along the mouse ray from the camera.
		Assert.Equal(ray.origin + ray.direction * 0.1f, root.position);
		// Its forward axis is the negated direction of its own position, so the root faces the
		// world origin.
		Assert.Equal(-root.position.normalized, root.TransformDirection(Vector3.forward));
	}

	[Fact]
	public void guiHudStatesUpdater_SimStatesInPriorityAndNogoWithoutCameraControlOrPulling()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		// With all three set, DISOLVING wins. Clearing them one at a time below walks down the
		// priority to RUNNING, READY and LOAD.
		w.startedTransition = w.worldActive = w.worldReady = true;
		// The state is GO here, yet the expected lines are NOGO because camera control and string
		// pulling are both off.
		w.cursorState = "GO";
		guiHudStatesUpdater hud = Make<guiHudStatesUpdater>("HUD");
		GameObject g = hud.gameObject;
		hud.vic = g.AddComponent<GUIText>(); hud.sic = g.AddComponent<GUIText>(); hud.simStatus = g.AddComponent<GUIText>();
		hud.sis = g.AddComponent<GUIText>(); hud.crs = g.AddComponent<GUIText>(); hud.swb = g.AddComponent<GUIText>();
		hud.wcs = g.AddComponent<GUIText>(); hud.icc = g.AddComponent<GUIText>(); hud.dateTime = g.AddComponent<GUIText>();
		// The camera and the cursor share the HUD's own transform, because only the state lines
		// are checked.
		hud.mainCamera = hud.Cursor = g.transform;
		Run(1);
		Assert.Equal("SIS: NOGO", hud.sis.text);
		Assert.Equal("CRS: NOGO", hud.crs.text);
		Assert.Equal("WCS: 0 0 0 0 0", hud.wcs.text);
		Assert.Equal("SIM: DISOLVING", hud.simStatus.text);
		w.startedTransition = false;
		Run(1);
		Assert.Equal("SIM: RUNNING", hud.simStatus.text);
		w.worldActive = false;
		Run(1);
		Assert.Equal("SIM: READY", hud.simStatus.text);
		w.worldReady = false;
		Run(1);
		Assert.Equal("SIM: LOAD", hud.simStatus.text);
	}

	[Fact]
	public void messageDisplayer_DropsTheOldestLineAfter3Seconds()
	{
		GUIText text = Make<GUIText>("Messages", typeof(messageDisplayer));
		text.gameObject.BroadcastMessage("DisplayMessage", "first");
		// 50 frames are 1 s, so "second" arrives 1 s after "first".
		Run(50);
		text.gameObject.BroadcastMessage("DisplayMessage", "second");
		// At 150 frames (3 s) the first line is still shown.
		Run(100);
		Assert.Equal("first\nsecond\n", text.text);
		// One more frame pushes it past 3 s and drops it, while the later line stays.
		Run(1);
		Assert.Equal("second\n", text.text);
		// "second" was added at frame 50, so 50 more frames take it past its own 3 s and empty the
		// text.
		Run(50);
		Assert.Equal("", text.text);
	}

	[Fact]
	public void mouseCursor_AlphaFadesToFadeToAndComesBackOnAMove()
	{
		MainCamera();
		new GameObject("World Control");
		GUITexture tex = Make<GUITexture>("Cursor", typeof(mouseCursor));
		tex.GetComponent<mouseCursor>().testthing = new GameObject("Test Thing");
		Run(1);
		// After the first frame the alpha stands at 0.5.
		Assert.Equal(0.5f, tex.color.a);
		Run(100);
		// After 100 still frames the alpha has faded down to fadeTo, 0.2. It sits within one
		// 0.0044 step above it and never below.
		Assert.InRange(tex.color.a, 0.2f, 0.2044f);
		// The centre differs from where the mouse stood, so this counts as a move and brings the
		// alpha back to 0.5.
		Engine.mousePosition = new Vector3(512, 384, 0);
		Run(1);
		Assert.Equal(0.5f, tex.color.a);
		Run(1);
		// One frame of fading takes 0.5 to 0.4956, which is a drop of 0.0044 in a 0.02 s frame.
		Assert.Equal(0.4956f, tex.color.a, 4);
	}

	[Fact]
	public void mouseCursor_PrintsTheColliderUnderTheMouse()
	{
		MainCamera();
		new GameObject("World Control");
		Make<GUITexture>("Cursor", typeof(mouseCursor)).GetComponent<mouseCursor>().testthing = new GameObject("Test Thing");
		Make<Collider>("Factory");
		// Console output is captured to read what the cursor prints. It is restored before the
		// assertion, so a failure does not leave output redirected.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Engine.mousePosition = new Vector3(512, 384, 0);
		Run(1);
		Engine.mousePosition = new Vector3(100, 100, 0);
		Run(1);
		Console.SetOut(console);
		// Only one line is expected from two frames: it is printed over Factory at the centre, and
		// nothing is printed at (100, 100).
		Assert.Equal("mouse is over: Factory" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void mouseCursor_ChangeCursorStepsTheTransitionFramesThenShowsTheNewTexture()
	{
		MainCamera();
		new GameObject("World Control");
		GUITexture tex = Make<GUITexture>("Cursor", typeof(mouseCursor));
		mouseCursor cursor = tex.GetComponent<mouseCursor>();
		cursor.testthing = new GameObject("Test Thing");
		cursor.curTransitionAnim02 = new Texture2D(1, 1, TextureFormat.RGB24, false);
		cursor.curTransitionAnim03 = new Texture2D(1, 1, TextureFormat.RGB24, false);
		Texture2D info = new Texture2D(1, 1, TextureFormat.RGB24, false);
		// changeCursor is broadcast after every frame. Transition frame 02 shows first, frame 03
		// shows by iteration 22, and the requested texture shows by the end.
		for (int i = 0; i < 100; i++)
		{
			Run(1);
			tex.gameObject.BroadcastMessage("changeCursor", info);
			if (i == 0) Assert.Same(cursor.curTransitionAnim02, tex.texture);
			if (i == 22) Assert.Same(cursor.curTransitionAnim03, tex.texture);
		}
		Assert.Same(info, tex.texture);
		// The flag is set once the change has completed.
		Assert.True(cursor.cursorChanged);
	}

	[Fact]
	public void mouseCursor3D_RotatingCameraSetsROTAndClearsTheInfoText()
	{
		mouseCursor3D cursor = Cursor3D(out WorldControl w);
		// Rotating the camera outranks hovering a dragger, so the state is ROT, not DRG.
		w.playerRotatingCam = true;
		cursor.infoTextObj.GetComponent<TextMesh>().text = "Smog rises";
		Make<Collider>("StringTargetDragger");
		Run(1);
		Assert.Equal("ROT", w.cursorState);
		Assert.Equal("", cursor.infoText.text);
		// Hiding the info scales the background down to 0.001 rather than disabling it.
		Assert.Equal(new Vector3(0.001f, 0.001f, 0.001f), cursor.infoTextBG.transform.localScale);
	}

	[Fact]
	public void mouseCursor3D_ShowsInfoOnlyWithTheCameraAbove()
	{
		mouseCursor3D cursor = Cursor3D(out WorldControl w);
		// With the camera below, hovering an info object sets no state at all: the state stays
		// null, the text stays empty and the background stays at unit scale.
		w.cameraIsAbove = false;
		Make<cursorInfoText>("Factory", typeof(Collider)).infoText = "Smog rises";
		Run(20);
		Assert.Null(w.cursorState);
		Assert.Equal("", cursor.infoText.text);
		Assert.Equal(Vector3.one, cursor.infoTextBG.transform.localScale);
		w.cameraIsAbove = true;
		Run(1);
		Assert.Equal("INF", w.cursorState);
		// Once the camera is above, the background for the shown text is scaled to 700 by 340.
		Assert.Equal(new Vector3(700, 340, 1), cursor.infoTextBG.transform.localScale);
	}

	[Fact]
	public void mouseCursor3D_TypesTheWholeInfoTextOfTheHoveredObject()
	{
		mouseCursor3D cursor = Cursor3D(out _);
		cursorInfoText info = Make<cursorInfoText>("Factory", typeof(Collider));
		// The string is 30 characters long.
		info.infoText = "Smog rises from the factory 30";
		// One letter every letterPause (0.2 s), however long the pointer rests on it.
		Run(100);
		// 100 frames are 2 s, which at 0.2 s per letter types exactly 10 letters.
		Assert.Equal(info.infoText[..10], cursor.infoText.text);
		Run(200);
		// 300 frames in all are 6 s, and 30 letters × 0.2 s is 6 s, so the whole text is typed.
		Assert.Equal(info.infoText, cursor.infoText.text);
		// An object without an info text under the pointer shows none.
		info.transform.position = new Vector3(0, 50, 0);
		// Rock at the centre has no cursorInfoText, and the shown text clears in one frame.
		Make<Collider>("Rock");
		Run(1);
		Assert.Equal("", cursor.infoText.text);
	}

	[Fact]
	public void mouseCursor3D_SimpleModeRunsWithoutTheWorld()
	{
		MainCamera();
		// There is no AudioSource and no World Control, which simple mode has to do without.
		mouseCursor3D cursor = Make<mouseCursor3D>("Cursor", typeof(MeshRenderer));
		cursor.simpleMode = true;
		Transform root = cursor.transform.parent = new GameObject("Cursor Root").transform;
		cursor.lookAtTarget = cursor.transform;
		cursor.cursorNormal = new Texture(); cursor.cursorRotating = new Texture(); cursor.curTransitionAnim02 = new Texture();
		Make<Collider>("StringTargetDragger");
		Engine.mousePosition = new Vector3(512, 384, 0);
		// 100 frames let the start-up transition settle on cursorNormal.
		Run(100);
		Assert.Same(cursor.cursorNormal, cursor.renderer.material.mainTexture);
		// Holding button 0 starts the transition, which ends on cursorRotating.
		Engine.SetMouseButton(0, true);
		Run(1);
		Assert.Same(cursor.curTransitionAnim02, cursor.renderer.material.mainTexture);
		Assert.Equal(new Vector3(0, 0, -9.6f), root.position);
		Run(100);
		Assert.Same(cursor.cursorRotating, cursor.renderer.material.mainTexture);
	}
}
