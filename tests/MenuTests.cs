/*
 * Drives the menu, title, console, fader and HUD scripts through the shared Engine state. Each
 * test builds its scene with the SceneTest helpers, sets the mouse position and buttons, advances
 * whole frames with Run, and then checks colours, active flags, alpha, audio and
 * Application.loadedLevel. A level load is checked twice, once still at 0 and once at the target
 * level, so each test pins the load to a span of frames. Menu builds the one layout that the three
 * MenuInteraction tests share.
 */
using UnityEngine;
using Xunit;

// Title, console and menus: one test per job, then the rules they rest on.
public class MenuTests : SceneTest
{
	// The menu: items g[0..2] in a row at x = -3, 0 and 3 before the main camera, their panels
	// g[3..5] and the hidden about text g[6].
	MenuInteraction Menu(GameObject[] g)
	{
		// Made first so that mouse positions become rays from z -10. With the screen centre on the
		// origin, x 312, 512 and 712 land on the items at -3, 0 and 3.
		MainCamera();
		MenuInteraction m = Make<MenuInteraction>("Menu", typeof(AudioSource));
		for (int i = 0; i < 7; i++) g[i] = new GameObject("m" + i);
		// Each item needs a MeshRenderer for the colour checks and a Collider for the ray to hit.
		// The expression 3 * i - 3 gives x = -3, 0 and 3.
		for (int i = 0; i < 3; i++) { g[i].AddComponent<MeshRenderer>(); g[i].AddComponent<Collider>(); g[i].transform.position = new Vector3(3 * i - 3, 0, 0); }
		m.menuItem1 = g[0]; m.menuItem2 = g[1]; m.menuItem3 = g[2];
		m.item1Panel = g[3]; m.item2Panel = g[4]; m.item3Panel = g[5];
		m.aboutText = g[6]; g[6].active = false;
		m.GUIFader = Make<GUITexture>("Fader").gameObject;
		m.mouseOverColor = Color.red;
		return m;
	}

	[Fact]
	public void MenuInteraction_HoverLightsItemAndReleaseOnItem1FadesThenLoads()
	{
		GameObject[] g = new GameObject[7];
		MenuInteraction m = Menu(g);
		m.nextLevelID = 3;
		Engine.mousePosition = new Vector3(312, 384, 0);
		Run(1);
		Assert.Equal(Color.red, g[0].renderer.material.color);
		Assert.True(g[3].active);
		Engine.mousePosition = new Vector3(512, 384, 0);
		Run(1);
		Assert.Equal(Color.white, g[0].renderer.material.color);
		Assert.Equal(Color.red, g[1].renderer.material.color);
		Assert.False(g[3].active);
		Assert.True(g[4].active);
		Engine.mousePosition = new Vector3(312, 384, 0);
		// Pressing and then releasing over item 1 starts both the fade and the later load.
		Engine.SetMouseButton(0, true);
		Run(1);
		Engine.SetMouseButton(0, false);
		// 101 frames after the release, the fader is halfway at alpha 0.5 while the audio volume
		// is already 0. The level changes somewhere between frames 196 and 205.
		Run(101);
		Assert.Equal(0.5f, m.GUIFader.guiTexture.color.a, 3);
		Assert.Equal(0f, m.audio.volume, 3);
		Run(94);
		Assert.Equal(0, Application.loadedLevel);
		Run(10);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void titleScreenLoadLevel_MouseDownFadesInThenLoadsTheLevel()
	{
		titleScreenLoadLevel t = Make<titleScreenLoadLevel>("Title", typeof(GUITexture));
		t.transform.position = new Vector3(0.5f, 0.5f, 0);
		t.nextLevelID = 2;
		Engine.mousePosition = new Vector3(512, 384, 0);
		Engine.SetMouseButton(0, true);
		// With the button held from the first frame, alpha reaches 0.5 after 51 frames, and the
		// level changes between frames 100 and 104.
		Run(51);
		Assert.Equal(0.5f, t.guiTexture.color.a, 3);
		Run(48);
		Assert.Equal(0, Application.loadedLevel);
		Run(5);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void onClickLoadLevel_MouseUpFadesInThenLoadsTheLevel()
	{
		MainCamera();
		onClickLoadLevel o = Make<onClickLoadLevel>("Start", typeof(Collider));
		GUITexture fader = Make<GUITexture>("Fader");
		o.GUIfader = fader.gameObject;
		o.lvlToLoad = 5;
		Engine.mousePosition = new Vector3(512, 384, 0);
		Engine.SetMouseButton(0, true);
		// Holding the button for 10 frames leaves the fader at alpha 0, so only the release starts
		// the fade.
		Run(10);
		Assert.Equal(0f, fader.color.a);
		Engine.SetMouseButton(0, false);
		// Counting from the release: alpha is 0.5 after 26 frames, the level is still 0 after 49,
		// and it is level 5 by frame 54.
		Run(26);
		Assert.Equal(0.5f, fader.color.a, 3);
		Run(23);
		Assert.Equal(0, Application.loadedLevel);
		Run(5);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void onMouseDownQuit_ReleasingButton0Quits()
	{
		Make<onMouseDownQuit>("Quit");
		Engine.SetMouseButton(0, true);
		Run(3);
		Assert.False(Engine.quitAsked);
		Engine.SetMouseButton(0, false);
		Run(1);
		Assert.True(Engine.quitAsked);
	}

	[Fact]
	public void GUI_consoleText_TypesTheBuiltTextWithSoundThenLoads()
	{
		GUI_consoleText c = Make<GUI_consoleText>("Console", typeof(GUIText), typeof(AudioSource));
		c.fader = new GameObject("Fader");
		c.useTextID = 1;
		// This value does not survive. The typed text starts "> EXC COM doppelscope", and the
		// final check reads textSim01 back after typing.
		c.textSim01 = "inspector";
		c.nextLevelID = 4;
		c.typeSound = new AudioClip { length = 0.01f };
		c.completeSound = new AudioClip { length = 0.01f };
		// One character every letterPause (0.2 s).
		Run(3);
		Assert.Equal(">", c.guiText.text);
		Run(18);
		Assert.Equal("> E", c.guiText.text);
		Assert.Same(c.typeSound, c.audio.lastPlayed);
		// Advances one frame at a time until the text is as long as textSim01. The 20000-frame cap
		// makes a stall fail the asserts instead of hanging the test.
		for (int i = 0; i < 20000 && c.guiText.text.Length < c.textSim01.Length; i++) Run(1);
		Assert.StartsWith("> EXC COM doppelscope", c.guiText.text);
		Assert.Equal(c.textSim01, c.guiText.text);
		Run(1);
		Assert.Same(c.completeSound, c.audio.lastPlayed);
		Run(240);
		Assert.Equal(0, Application.loadedLevel);
		Run(20);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void GUI_Fader_FadeInLowersAlphaFromOneToZeroThenStops()
	{
		GUI_Fader f = Make<GUI_Fader>("Fader", typeof(GUITexture));
		f.fadeIn = true;
		Run(1);
		// At the default speed, alpha starts at 1 and loses 0.01 per frame: 0.99 after one frame
		// and 0.5 after 50. By frame 102, fadeIn is cleared and alpha is at or just below 0.
		Assert.Equal(0.99f, f.guiTexture.color.a, 4);
		Run(49);
		Assert.Equal(0.5f, f.guiTexture.color.a, 3);
		Run(52);
		Assert.False(f.fadeIn);
		Assert.InRange(f.guiTexture.color.a, -0.01f, 0.0001f);
	}

	[Fact]
	public void GUI_HUD_errorScript_SwitchesBetweenTheParentsErrorAndOriginalMaterials()
	{
		guiHudStatesUpdater hud = Make<guiHudStatesUpdater>("HUD");
		hud.enabled = false;
		hud.materialOrig = new Material(Shader.Find("Diffuse"));
		hud.materialError = new Material(Shader.Find("Diffuse"));
		GUI_HUD_errorScript e = Make<GUI_HUD_errorScript>("VIC", typeof(GUIText));
		e.transform.parent = hud.transform;
		Run(2);
		Assert.Same(hud.materialError, e.guiText.material);
		Run(8);
		Assert.Same(hud.materialOrig, e.guiText.material);
		// No glitch for 3 s, then one of 1 to 8 frames.
		int errors = 0;
		// Error frames among the first 140 count 100 each and later ones count 1. The range 1..8
		// therefore rules out any early error frame and requires 1 to 8 error frames among the
		// last 150.
		for (int i = 0; i < 290; i++, Run(1)) if (e.guiText.material == hud.materialError) errors += i < 140 ? 100 : 1;
		Assert.InRange(errors, 1, 8);
	}

	[Fact]
	public void MenuInteraction_AboutTextKeepsItem2LitUntilItem1IsClicked()
	{
		GameObject[] g = new GameObject[7];
		MenuInteraction m = Menu(g);
		Engine.mousePosition = new Vector3(512, 384, 0);
		// Clicking item 2 shows the about text. From then on, hovering item 1, item 3 or empty
		// space keeps item 2 red with its panel open, and item 3 stays white.
		Engine.SetMouseButton(0, true);
		Run(1);
		Engine.SetMouseButton(0, false);
		Run(1);
		Assert.True(g[6].active);
		foreach (float x in new float[] { 312, 712, 900 })
		{
			Engine.mousePosition = new Vector3(x, 384, 0);
			Run(1);
			Assert.Equal(Color.red, g[1].renderer.material.color);
			Assert.True(g[4].active);
		}
		Assert.Equal(Color.white, g[2].renderer.material.color);
		Engine.mousePosition = new Vector3(312, 384, 0);
		Engine.SetMouseButton(0, true);
		Run(1);
		Engine.SetMouseButton(0, false);
		Run(2);
		Assert.False(g[6].active);
		Assert.Equal(Color.white, g[1].renderer.material.color);
		Assert.False(g[4].active);
	}

	[Fact]
	public void MenuInteraction_OtherHitOrNoHitResetsToItem1sStartColour_ReleaseOnItem3Quits()
	{
		GameObject[] g = new GameObject[7];
		MenuInteraction m = Menu(g);
		// origColor is set to green, but the reset colour comes from item 1's material, made blue
		// here. Even item 2, never hovered, shows blue after the first frame.
		m.origColor = Color.green;
		g[0].renderer.material.color = Color.blue;
		// Mouse x 911 aims about 6 units right, since (911 - 512) * 3 / 200 ≈ 6, onto this wall.
		// At y 700 the ray hits nothing, so the loop tries leaving item 3 both for another
		// collider and for no hit.
		Make<Collider>("Wall").transform.position = new Vector3(6, 0, 0);
		Engine.mousePosition = new Vector3(712, 384, 0);
		Engine.SetMouseButton(0, true);
		Run(1);
		Assert.Equal(Color.red, g[2].renderer.material.color);
		Assert.Equal(Color.blue, g[1].renderer.material.color);
		foreach (float y in new float[] { 384, 700 })
		{
			Engine.mousePosition = new Vector3(712, 384, 0);
			Run(1);
			Engine.mousePosition = new Vector3(911, y, 0);
			Run(1);
			Assert.Equal(Color.blue, g[2].renderer.material.color);
			Assert.False(g[5].active);
			Assert.Null(m.currentHoverItem);
		}
		// Releasing away from item 3 does not quit. Pressing and releasing on item 3 does.
		Engine.SetMouseButton(0, false);
		Run(1);
		Assert.False(Engine.quitAsked);
		Engine.mousePosition = new Vector3(712, 384, 0);
		Engine.SetMouseButton(0, true);
		Run(1);
		Engine.SetMouseButton(0, false);
		Run(1);
		Assert.True(Engine.quitAsked);
	}

	[Fact]
	public void GUI_consoleText_LoadsOnly5sAfterTypingEndsAndScrollsUpWhenIdle()
	{
		GUI_consoleText c = Make<GUI_consoleText>("Console", typeof(GUIText), typeof(AudioSource));
		c.fader = new GameObject("Fader");
		c.useTextID = 2;
		c.textSim02 = "abc";
		c.nextLevelID = 4;
		Run(21);
		Assert.Equal("abc", c.guiText.text);
		Assert.Equal(0f, c.transform.position.y);
		// Once typing ends, the text steps up 0.035 every 11 frames (frames 22, 33, ...). By frame
		// 276 it has taken 24 steps, and the level loads between frames 272 and 276.
		Run(1);
		Assert.Equal(0.035f, c.transform.position.y, 4);
		Run(10);
		Assert.Equal(0.035f, c.transform.position.y, 4);
		Run(1);
		Assert.Equal(0.07f, c.transform.position.y, 4);
		Run(238);
		Assert.Equal(0, Application.loadedLevel);
		Run(5);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(0.035f * 24, c.transform.position.y, 3);
	}

	[Fact]
	public void GUI_Fader_FadeOutRaisesAlphaFromZeroToOneThenStops()
	{
		GUI_Fader f = Make<GUI_Fader>("Fader", typeof(GUITexture));
		// The preset 0.7 is ignored: fade-out starts from 0 and adds 0.01 per frame. After 103
		// frames it stops at 1 or just above, with fadeOut cleared.
		f.guiTexture.color = new Color(0, 0, 0, 0.7f);
		f.fadeOut = true;
		Run(1);
		Assert.Equal(0.01f, f.guiTexture.color.a, 4);
		Run(102);
		Assert.False(f.fadeOut);
		Assert.InRange(f.guiTexture.color.a, 1, 1.01f);
	}

	[Fact]
	public void GUI_Fader_SpeedBelow0004StartsAtAlpha06_FadeFalseHolds()
	{
		GUI_Fader slow = Make<GUI_Fader>("Slow", typeof(GUITexture));
		slow.fadeIn = true;
		// Below a speed of 0.004, fade-in starts from 0.6, so ten frames give 0.6 - 10 * 0.002 =
		// 0.58.
		slow.fadeSpeed = 0.002f;
		GUI_Fader held = Make<GUI_Fader>("Held", typeof(GUITexture));
		held.fadeOut = true;
		// With fade false, the held fader keeps alpha at 0 and fadeOut stays set.
		held.fade = false;
		Run(10);
		Assert.Equal(0.58f, slow.guiTexture.color.a, 4);
		Assert.Equal(0f, held.guiTexture.color.a);
		Assert.True(held.fadeOut);
	}
}
