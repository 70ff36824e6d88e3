/*
 * Drives each transition and helper component through simulated engine steps, then checks the
 * transforms, colours, texts, sounds and WorldControl flags it leaves behind. Each test builds
 * objects with Make, fills the public fields the component reads, advances time with Run, and
 * steers the shared WorldControl through its flags. Most tests disable WorldControl, so its fields
 * change only when a test or the component under test sets them. Step counts stand for timing: one
 * test converts startTime into steps at fifty steps per second. The later tests pin the rules the
 * first group rests on, such as thresholds, repeated messages and flag waits.
 */
using UnityEngine;
using Xunit;

// Mesh and marker helpers, the dissolve, the transition panels and the screen flickers.
public class TransitionTests : SceneTest
{
	[Fact]
	public void FX_CrumpleMesh_WarpsTheRestVerticesWithNoise()
	{
		MeshFilter m = Make<MeshFilter>("Rock", typeof(FX_CrumpleMesh));
		m.mesh = new Mesh { vertices = new[] { new Vector3(0.3f, 0.5f, 0.7f) } };
		m.GetComponent<FX_CrumpleMesh>().scale = 0.5f;
		Run(10);
		Perlin p = new Perlin();
		// t and u are the noise offsets expected for x and y. The y expectation feeds in the
		// already warped v.x, so the crumple writes x before it samples noise for y.
		float t = 0.18f + 0.1365143f, u = 0.18f + 1.21688f;
		Vector3 v = m.mesh.vertices[0];
		Assert.Equal(0.3f + p.Noise(t + 0.3f, t + 0.5f, t + 0.7f) * 0.5f, v.x, 4);
		Assert.Equal(0.5f + p.Noise(u + v.x, u + 0.5f, u + 0.7f) * 0.5f, v.y, 4);
	}

	[Fact]
	public void dockingVisualHelper_WidensByTheStringsOfTheDraggerDockedToItsParent()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		dockingVisualHelper d = Make<dockingVisualHelper>("Marker");
		d.transform.parent = new GameObject("Docking B").transform;
		d.transform.localScale = new Vector3(0.4f, 2, 0.4f);
		w.dragger1ConnectedTo = new GameObject("Docking A");
		w.dragger2ConnectedTo = new GameObject("Docking B");
		w.spawner1ConnectedStrings = 5;
		w.spawner2ConnectedStrings = 3;
		Run(1);
		// The marker's parent and dragger2ConnectedTo are separate objects that only share the
		// name "Docking B", so the match is by name. Dragger 2 has 3 strings, giving 0.4 × 3 = 1.2
		// on x and z while y stays 2. Dragger 1's 5 strings are ignored.
		Assert.Equal(new Vector3(1.2f, 2, 1.2f), d.transform.localScale);
	}

	[Fact]
	public void draggerTargetsHelper_SitsMidwayStretchedAndAimedAtTheTarget()
	{
		MainCamera();
		Make<WorldControl>("World Control").enabled = false;
		draggerTargetsHelper h = Make<draggerTargetsHelper>("Line");
		h.stringColliderSource = new GameObject("Dragger");
		h.stringColliderTarget = new GameObject("Docking");
		h.stringColliderTarget.transform.position = new Vector3(24, 0, 0);
		Run(1);
		// With the source at the origin and the target at (24,0,0), the helper sits at the
		// midpoint 12, and a distance of 24 gives a z scale of 2.
		Assert.Equal(new Vector3(12, 0, 0), h.transform.position);
		Assert.Equal(2f, h.transform.localScale.z, 4);
		// Local forward ends up along +x toward the target and local up along -z, which fixes the
		// roll of the aim as well as its direction.
		Assert.Equal(Vector3.right, h.transform.TransformDirection(Vector3.forward));
		Assert.Equal(new Vector3(0, 0, -1), h.transform.TransformDirection(Vector3.up));
	}

	[Fact]
	public void RingHelper_ScalesXAndZToAFifthOfTheDistance()
	{
		RingHelper r = Make<RingHelper>("Ring");
		r.stringColliderSource = new GameObject("A");
		r.stringColliderTarget = new GameObject("B");
		r.stringColliderTarget.transform.position = new Vector3(6, 8, 0);
		Run(1);
		// The distance from (0,0,0) to (6,8,0) is 10, so x and z become 10 / 5 = 2 while y stays
		// 1.
		Assert.Equal(new Vector3(2, 1, 2), r.transform.localScale);
	}

	[Fact]
	public void treesGrow_PlaysGrowThenShrink()
	{
		treesGrow t = Make<treesGrow>("Tree", typeof(Animation));
		t.animation.AddClip(new AnimationClip { length = 3 }, "grow");
		t.animation.AddClip(new AnimationClip { length = 3 }, "shrink");
		GameObject trees = new GameObject("Trees");
		t.transform.parent = trees.transform;
		// The messages are sent to the parent; BroadcastMessage passes them down to the child
		// tree's handlers.
		trees.BroadcastMessage("growFoliage");
		Assert.True(t.animation.IsPlaying("grow"));
		trees.BroadcastMessage("shrinkFoliage");
		Assert.True(t.animation.IsPlaying("shrink"));
	}

	[Fact]
	public void disolveCubes_DriftsUpFasterEachStepAndPlaysItsSound()
	{
		disolveCubes c = Make<disolveCubes>("Cube", typeof(AudioSource));
		c.audio.clip = new AudioClip { length = 9 };
		// Argument 1 sends the cube upward. After 610 steps a single step rises by more than
		// moveSpeed, because the speed has grown step by step.
		c.gameObject.BroadcastMessage("letsDoThis", 1);
		Run(610);
		float y = c.transform.position.y;
		Run(1);
		Assert.True(c.transform.position.y - y > c.moveSpeed);
		Assert.Equal(c.audio.clip, c.audio.lastPlayed);
	}

	[Fact]
	public void removeShadowRenderingsInChilds_TurnsShadowsOffAndArmsEveryChild()
	{
		removeShadowRenderingsInChilds r = Make<removeShadowRenderingsInChilds>("Stage");
		r.disolveSound = new AudioClip();
		MeshRenderer k = Make<MeshRenderer>("Cube");
		k.transform.parent = new GameObject("Row").transform;
		k.transform.parent.parent = r.transform;
		// The cube sits two levels below the stage and is inactive, yet it still ends up with
		// shadows and playOnAwake off, a disolveCubes component, and disolveSound as its clip.
		k.gameObject.active = false;
		Run(1);
		Assert.False(k.castShadows || k.receiveShadows || k.audio.playOnAwake);
		Assert.NotNull(k.GetComponent<disolveCubes>());
		Assert.Equal(r.disolveSound, k.audio.clip);
	}

	[Fact]
	public void TransitionGo_ClickAbove99PlaysLoadAndStartsTheTransition()
	{
		MainCamera();
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		w.camera2 = new GameObject("Camera 2");
		Animation top = Make<Animation>("disolver top"), bot = Make<Animation>("disolver bottom");
		top.AddClip(new AnimationClip { length = 3 }, "load");
		bot.AddClip(new AnimationClip { length = 3 }, "load");
		Make<TransitionGo>("Go", typeof(Collider));
		// Each pass of the loop holds the button for two steps and then releases it for one.
		Engine.mousePosition = new Vector3(512, 384, 0);
		w.worldBalance = 100;
		for (int n = 0; n < 3; n++)
		{
			Engine.SetMouseButton(0, true);
			Run(2);
			Engine.SetMouseButton(0, false);
			Run(1);
			// Only pass 2 starts the transition. Pass 0 has balance 100 but camera2 is still
			// active; pass 1 has camera2 inactive but balance 99; pass 2 has both balance 100 and
			// camera2 inactive.
			Assert.Equal(n == 2, w.startedTransition);
			w.worldBalance = n == 0 ? 99 : 100;
			w.camera2.active = false;
		}
		Assert.True(top.IsPlaying("load") && bot.IsPlaying("load"));
	}

	[Fact]
	public void TransitionRotate_DissolvesTheWorldStageByStageThenLoadsTheNextLevel()
	{
		WorldControl w = Make<WorldControl>("World Control", typeof(AudioSource));
		w.enabled = false;
		w.gameMusic = w.audio;
		w.daWorld = new GameObject("World");
		GameObject cam = new GameObject("Main Camera");
		ControllerCamera cc = cam.AddComponent<ControllerCamera>();
		cc.enabled = false;
		cam.AddComponent<MotionBlur>().enabled = false;
		VortexEffect v = cam.AddComponent<VortexEffect>();
		v.enabled = false;
		TransitionRotate t = Make<TransitionRotate>("Panels", typeof(AudioSource));
		t.mainCamera = cam;
		Animation a = Make<Animation>("disolver top");
		a.AddClip(new AnimationClip { length = 2 }, "load");
		t.animTriggerObj = a.gameObject;
		t.TextDisplay1 = t.TextDisplay2 = t.TextDisplay3 = t.TextDisplay4 = Make<TextMesh>("Text");
		t.textsOnPanels = t.TextDisplay1.gameObject;
		t.panelsTop = new GameObject("PT");
		t.panelsBot = new GameObject("PB");
		t.stagesTop = new GameObject("ST");
		t.stagesBot = new GameObject("SB");
		disolveCubes[] s = new disolveCubes[12];
		for (int k = 0; k < 12; k++)
		{
			s[k] = Make<disolveCubes>("Cube", typeof(AudioSource));
			s[k].transform.parent = (k < 6 ? t.stagesTop : t.stagesBot).transform;
			// Fills topStage1–6 and botStage1–6 by reflection. Cube k goes to stage k % 6 + 1, in
			// the top half when k is below 6 and in the bottom half otherwise.
			typeof(TransitionRotate).GetField((k < 6 ? "topStage" : "botStage") + (k % 6 + 1)).SetValue(t, s[k].gameObject);
		}
		t.GUIFader = Make<GUITexture>("Fader");
		t.panelsMat = new Material(Shader.Find("Diffuse"));
		t.soundFinal = new AudioClip { length = 1 };
		Run(1);
		w.startedTransition = true;
		a.Play("load");
		// Setting startedTransition while the load clip plays starts the sequence; 60 steps later
		// the panels show and the stages and texts are hidden.
		Run(60);
		Assert.True(t.panelsTop.active && !t.stagesTop.active && !t.textsOnPanels.active);
		int[] at = new int[12];
		for (int n = 0; n < 1500; n++)
		{
			Run(1);
			// Records the first step at which each cube's moveUp turns positive, which is when its
			// stage was triggered.
			for (int k = 0; k < 12; k++) if (at[k] == 0 && s[k].moveUp > 0) at[k] = n;
		}
		// Stages start about 90 steps apart, with stage 6 starting 450–455 steps after stage 1,
		// and the first top and bottom stages start on the same step.
		Assert.InRange(at[1] - at[0], 90, 91);
		Assert.InRange(at[5] - at[0], 450, 455);
		Assert.Equal(at[0], at[6]);
		Assert.True(w.loadNextLevel && w.audio.volume < 0.1f && !w.daWorld.active);
		Assert.True(t.stagesBot.active && !t.panelsBot.active);
		// At the end the last top cube moves up (1) and the last bottom cube moves down (2). The
		// world is hidden, the music is nearly silent, the camera blurs and backs off past 20, and
		// the vortex has wound up.
		Assert.True(s[5].moveUp == 1 && s[11].moveUp == 2);
		Assert.True(cam.GetComponent<MotionBlur>().enabled && cc.distance > 20);
		Assert.True(v.enabled && v.angle > 100 && v.radius.x < 0.4f);
		Assert.Equal(1f, t.GUIFader.color.a);
		Assert.Equal(t.soundFinal, t.audio.lastPlayed);
	}

	[Fact]
	public void TransitionRotate_OLD_ShowsTheElementsThenSpinsUpToTheCameraFlicker()
	{
		WorldControl w = Make<WorldControl>("World Control", typeof(AudioSource));
		w.enabled = false;
		w.gameMusic = w.audio;
		GameObject cam = new GameObject("Main Camera");
		ControllerCamera cc = cam.AddComponent<ControllerCamera>();
		cc.enabled = false;
		cam.AddComponent<MotionBlur>().enabled = false;
		TransitionRotate_OLD t = Make<TransitionRotate_OLD>("Panels", typeof(Animation), typeof(AudioSource));
		t.mainCamera = cam;
		t.TextDisplay1 = t.TextDisplay2 = t.TextDisplay3 = t.TextDisplay4 = Make<TextMesh>("Text");
		t.topElement = new GameObject("Top");
		t.botElement = new GameObject("Bottom");
		// The clip becomes the default clip and is also registered under the name "Take 001".
		t.animation.AddClip(t.animation.clip = new AnimationClip { length = 3 }, "Take 001");
		t.audio.clip = new AudioClip { length = 1 };
		w.worldBalance = 100;
		Run(1);
		Assert.False(t.topElement.active || t.botElement.active);
		w.startedTransition = true;
		// Between 700 and 800 steps after the start, the flicker flag turns on, the hidden
		// elements show and the music drops below 0.3.
		Run(700);
		Assert.False(w.enableCameraFlicker);
		Run(100);
		Assert.True(w.enableCameraFlicker && t.topElement.active && t.botElement.active);
		Assert.True(w.audio.volume < 0.3f && cam.GetComponent<MotionBlur>().enabled && cc.distance == 100);
		Assert.Equal(t.audio.clip, t.audio.lastPlayed);
		Assert.Equal("==", t.TextDisplay4.text);
		Vector3 r = t.transform.TransformDirection(Vector3.right);
		// Dropping the balance from 100 to 1.5 turns the panels by about 8 to 26 degrees in one
		// step, as the dot-product bounds of 0.99 and 0.9 imply. The text changes from "==" to
		// "01".
		w.worldBalance = 1.5f;
		Run(1);
		Assert.InRange(Vector3.Dot(r, t.transform.TransformDirection(Vector3.right)), 0.9f, 0.99f);
		Assert.Equal("01", t.TextDisplay4.text);
	}

	[Fact]
	public void ScreenFlicker_FlashesTwiceThenThriceThenReadiesTheWorld()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		ScreenFlicker s = Make<ScreenFlicker>("Flicker", typeof(GUITexture), typeof(AudioSource));
		AudioClip c = s.audio.clip = new AudioClip { length = 0.3f };
		// A play counts when the clip was the last one played in that step. Clearing lastPlayed
		// after each check stops one play from being counted again on every later step.
		int plays = 0;
		for (int n = 0; n < 800; n++)
		{
			Run(1);
			if (s.audio.lastPlayed == c) plays++;
			s.audio.lastPlayed = null;
		}
		// Five plays match two flashes followed by three. Afterwards the world is ready, camera
		// control is on, the start flag is cleared and the overlay is transparent.
		Assert.Equal(5, plays);
		Assert.True(w.worldReady && w.cameraCtrlEnabled && !w.enableCameraStartFlicker);
		Assert.Equal(0f, s.guiTexture.color.a);
	}

	[Fact]
	public void ScreenFlicker_Backup_RunsTheFlickerWhileEnabledThenClearsIt()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		w.enableCameraFlicker = true;
		ScreenFlicker_Backup s = Make<ScreenFlicker_Backup>("Flicker", typeof(GUITexture));
		s.flickerPause = 5;
		// last starts as null, so the first state, "start", is recorded.
		string seen = "", last = null;
		for (int n = 0; n < 500; n++)
		{
			Run(1);
			if (s.state != last) seen += (last = s.state) + " ";
		}
		// The trailing double space records a final empty state after "done", when the flicker
		// clears its state.
		Assert.Equal("start pause2black 2flash pause2black2 3flash done  ", seen);
		Assert.False(w.enableCameraFlicker);
		Assert.Equal(0f, s.guiTexture.color.a);
	}

	[Fact]
	public void ScreenFlickerSound_PlaysTheStartSoundOnceAfterThePause()
	{
		ScreenFlickerSound s = Make<ScreenFlickerSound>("Sound", typeof(AudioSource));
		s.startSound = new AudioClip();
		s.pauseTime = 0.51f;
		// With pauseTime 0.51 nothing plays in the first 26 steps. The sound plays on step 27, and
		// the next 50 steps bring no second play.
		Run(26);
		Assert.Null(s.audio.lastPlayed);
		Run(1);
		Assert.Equal(s.startSound, s.audio.lastPlayed);
		s.audio.lastPlayed = null;
		Run(50);
		Assert.Null(s.audio.lastPlayed);
	}

	[Fact]
	public void ScreenTransitionFlicker_StepsTheRampOffsetsThenLoadsTheNextLevel()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		ScreenTransitionFlicker s = Make<ScreenTransitionFlicker>("Cam", typeof(ColorCorrectionEffect), typeof(AudioSource));
		ColorCorrectionEffect c = s.GetComponent<ColorCorrectionEffect>();
		// With state 1 and enableCameraFlicker false, the ramp offsets stay at 0 for five steps.
		// Setting the flag makes the next step apply 10,-10,0 and play the stage-one sound.
		s.state = 1;
		s.flickerPause = 100;
		s.soundStage1 = new AudioClip();
		s.soundNoise = new AudioClip();
		Run(5);
		Assert.Equal(0f, c.rampOffsetR);
		w.enableCameraFlicker = true;
		Run(1);
		Assert.Equal("10,-10,0", c.rampOffsetR + "," + c.rampOffsetG + "," + c.rampOffsetB);
		Assert.Equal(s.soundStage1, s.audio.lastPlayed);
		string seen = "";
		for (int n = 0; n < 900; n++)
		{
			int st = s.state;
			Run(1);
			// Logs the R,G,B ramp offsets at each state change. The six entries end with all +10
			// twice and then all -10, after which the noise sound plays and the next level loads.
			if (s.state != st) seen += c.rampOffsetR + "," + c.rampOffsetG + "," + c.rampOffsetB + " ";
		}
		Assert.Equal("-10,10,0 0,-10,10 10,0,-10 10,10,10 10,10,10 -10,-10,-10 ", seen);
		Assert.Equal(s.soundNoise, s.audio.lastPlayed);
		Assert.True(w.loadNextLevel);
	}

	[Fact]
	public void ScreenTransitionFlicker_backup_StepsThroughC1ToC7ThenLoadsTheNextLevel()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		ScreenTransitionFlicker_backup s = Make<ScreenTransitionFlicker_backup>("Fader", typeof(GUITexture));
		s.state = 1;
		s.flickerPause = 10;
		// Gives colours c1 to c7 a red value equal to their index, so the texture's red channel
		// shows which colour is on. The EndsWith check folds repeated readings into one digit.
		for (int k = 1; k < 8; k++) typeof(ScreenTransitionFlicker_backup).GetField("c" + k).SetValue(s, new Color(k, 0, 0, 1));
		string seen = "";
		for (int n = 0; n < 500; n++)
		{
			Run(1);
			string r = s.guiTexture.color.r + "";
			if (!seen.EndsWith(r)) seen += r;
		}
		Assert.Equal("1234567", seen);
		Assert.True(w.loadNextLevel);
	}

	// The rules the jobs rest on.

	[Fact]
	public void dockingVisualHelper_RescalesForOneToFiveKeepsTheLastForSixAndRestoresForNone()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		dockingVisualHelper d = Make<dockingVisualHelper>("Marker");
		w.dragger5ConnectedTo = new GameObject("Docking");
		d.transform.parent = w.dragger5ConnectedTo.transform;
		d.transform.localScale = new Vector3(0.4f, 2, 0.4f);
		// Two strings widen 0.4 to 0.8, and six strings keep 0.8 rather than rescaling. Clearing
		// dragger5ConnectedTo restores 0.4, not a compounded value.
		w.spawner5ConnectedStrings = 2;
		Run(1);
		w.spawner5ConnectedStrings = 6;
		Run(1);
		Assert.Equal(new Vector3(0.8f, 2, 0.8f), d.transform.localScale);
		w.dragger5ConnectedTo = null;
		Run(1);
		Assert.Equal(new Vector3(0.4f, 2, 0.4f), d.transform.localScale);
	}

	[Fact]
	public void treesGrow_PlaysEachClipOncePerChange()
	{
		treesGrow t = Make<treesGrow>("Tree", typeof(Animation));
		t.animation.AddClip(new AnimationClip { length = 3 }, "grow");
		t.animation.AddClip(new AnimationClip { length = 3 }, "shrink");
		GameObject g = t.gameObject;
		g.BroadcastMessage("shrinkFoliage");
		// A shrink before any grow plays nothing.
		Assert.Null(t.animation.lastPlayed);
		g.BroadcastMessage("growFoliage");
		Run(10);
		g.BroadcastMessage("growFoliage");
		// A second growFoliage after 10 steps does not restart the clip, so its time is already
		// past 0.1.
		Assert.True(t.animation["grow"].time > 0.1f);
		g.BroadcastMessage("shrinkFoliage");
		Run(10);
		g.BroadcastMessage("shrinkFoliage");
		Assert.True(t.animation["shrink"].time > 0.1f);
	}

	[Fact]
	public void disolveCubes_MovesDownForTwoAndNotBeforeItsStartTime()
	{
		disolveCubes c = Make<disolveCubes>("Cube", typeof(AudioSource));
		c.gameObject.BroadcastMessage("letsDoThis", 2);
		// One step short of startTime, at fifty steps per second, the cube has not moved. Three
		// steps later it is below zero, so argument 2 moves it down.
		Run((int)(c.startTime * 50) - 1);
		Assert.Equal(Vector3.zero, c.transform.position);
		Run(3);
		Assert.True(c.transform.position.y < 0);
	}

	[Fact]
	public void ScreenFlicker_WaitsForItsFlagAsTheBackupDoes()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		w.enableCameraStartFlicker = false;
		GUITexture a = Make<GUITexture>("A", typeof(ScreenFlicker), typeof(AudioSource));
		GUITexture b = Make<GUITexture>("B", typeof(ScreenFlicker_Backup));
		// ScreenFlicker waits on enableCameraStartFlicker, which is false here, and ignores
		// enableCameraFlicker. The backup starts on enableCameraFlicker and goes opaque on the
		// next step.
		Run(60);
		Assert.True(a.color.a == 0 && b.color.a == 0);
		w.enableCameraFlicker = true;
		Run(1);
		Assert.True(a.color.a == 0 && b.color.a == 1);
	}

	[Fact]
	public void TransitionGo_BlinksInOrderAndHoldsAllWhiteAbove99()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		// With blinkRate 0.105 the pattern advances every six steps (1, 7, 13, 19) through WBB,
		// WWB, WWW and BBB. The all-black phase is held until step 30.
		w.blinkRate = 0.105f;
		TransitionGo g = Make<TransitionGo>("Go");
		MeshRenderer[] p = { Make<MeshRenderer>("1"), Make<MeshRenderer>("2"), Make<MeshRenderer>("3") };
		g.blinkPlane1 = p[0];
		g.blinkPlane2 = p[1];
		g.blinkPlane3 = p[2];
		string seen = "", last = "";
		for (int n = 0; n < 56; n++)
		{
			// The balance is 100 for steps 31 to 49, which holds all three planes white. Step 30
			// still shows WBB, and step 50 falls back to WWB.
			w.worldBalance = n > 30 && n < 50 ? 100 : 0;
			Run(1);
			string s = "";
			foreach (MeshRenderer m in p) s += m.material.color.r == 1 ? "W" : "B";
			if (s != last) seen += n + (last = s);
		}
		Assert.Equal("0WWW1WBB7WWB13WWW19BBB30WBB31WWW50WWB", seen);
	}

	[Fact]
	public void TransitionRotate_FlickersRedAbove99AndShowsTheBalance()
	{
		WorldControl w = Make<WorldControl>("World Control");
		w.enabled = false;
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<ControllerCamera>().enabled = false;
		TransitionRotate t = Make<TransitionRotate>("Panels");
		t.mainCamera = cam;
		TextMesh x = t.TextDisplay1 = t.TextDisplay2 = t.TextDisplay3 = t.TextDisplay4 = Make<TextMesh>("Text");
		t.stagesTop = t.stagesBot = new GameObject("Stages");
		Material m = t.panelsMat = new Material(Shader.Find("Diffuse"));
		w.worldBalance = 100;
		// At balance 100 the material turns red within 2 steps and black by step 12. It stays
		// black through step 62 and is red again by step 77, while the text reads "==".
		Run(2);
		Assert.Equal(Color.red, m.color);
		Assert.Equal("==", x.text);
		Run(10);
		Assert.Equal(Color.black, m.color);
		Run(50);
		Assert.Equal(Color.black, m.color);
		Run(15);
		Assert.Equal(Color.red, m.color);
		w.worldBalance = 99;
		Run(1);
		// Balance 99 drops the flicker to black on the next step. The two-digit text rounds 42.6
		// to 43 but writes 0.5 as 00 and 1.5 as 01.
		Assert.Equal(Color.black, m.color);
		Assert.Equal("99", x.text);
		w.worldBalance = 0.5f;
		Run(1);
		Assert.Equal("00", x.text);
		w.worldBalance = 1.5f;
		Run(1);
		Assert.Equal("01", x.text);
		w.worldBalance = 42.6f;
		Run(1);
		Assert.Equal("43", x.text);
	}
}
