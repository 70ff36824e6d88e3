/*
 * Covers the camera controllers, the player, the pickup and drag helpers, and small visual scripts
 * that spin, recolour or desaturate objects, each in a minimal scene. Every test builds the
 * objects and fields the script reads, drives input through Engine and advances frames with Run.
 * It then checks positions, render settings, console output or a written file. The expected values
 * assume a 0.02 s frame and an orbit distance of 10. RenderSettingsSeen records the global
 * RenderSettings just before a camera renders, which shows per-camera values being applied and
 * then restored for the next camera.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Camera, player and objects.
public class ObjectTests : SceneTest
{
	// The main camera's ControllerCamera around a point-sized target, with World Control held and
	// camera control enabled or not.
	ControllerCamera CameraOverTheWorld(bool controlEnabled)
	{
		WorldControl wc = Make<WorldControl>("World Control");
		// Disabled so only the flags set by the tests count.
		wc.enabled = false;
		wc.cameraCtrlEnabled = controlEnabled;
		ControllerCamera cc = Make<ControllerCamera>("Main Camera", typeof(Camera), typeof(AudioSource), typeof(NoiseEffect), typeof(ColorCorrectionEffect), typeof(GlowEffect), typeof(GrayscaleEffect));
		cc.worldController = wc.gameObject;
		// worldTop and target are one transform. Zero scale keeps its size out of the picture; the
		// above/below test gives it a height.
		cc.worldTop = cc.target = new GameObject("Target").transform;
		// Zero scale makes the target a point.
		cc.target.localScale = Vector3.zero;
		cc.otherLight = Make<Light>("Light");
		return cc;
	}

	[Fact]
	public void ControllerCamera_OrbitsTheTargetWithTheMouseAndItsSound()
	{
		ControllerCamera cc = CameraOverTheWorld(true);
		WorldControl wc = cc.worldController.GetComponent<WorldControl>();
		// The clip is given a length so the orbit sound has something to play.
		cc.audio.clip = new AudioClip { length = 9 };
		cc.transform.rotation = Quaternion.Euler(30, 0, 0);
		Engine.SetAxis("Mouse X", 1.5f);
		Engine.SetMouseButton(0, true);
		// Ten frames with button 0 and Mouse X 1.5 orbit the camera to yaw 90 at distance 10,
		// keeping its 30° pitch.
		Run(10);
		Assert.Equal(-(Quaternion.Euler(30, 90, 0) * Vector3.forward * 10), cc.transform.position);
		Assert.True(wc.playerRotatingCam && cc.audio.isPlaying);
		// The sound's pitch takes the mouse axis value, 1.5.
		Assert.Equal(1.5f, cc.audio.pitch);
		Engine.SetMouseButton(0, false);
		Run(1);
		// Releasing the button clears the rotating flag and stops the sound within one frame.
		Assert.False(wc.playerRotatingCam || cc.audio.isPlaying);
	}

	[Fact]
	public void ControllerCamera_SwitchesBetweenTheAboveAndBelowLook()
	{
		ControllerCamera cc = CameraOverTheWorld(true);
		WorldControl wc = cc.worldController.GetComponent<WorldControl>();
		cc.target.localScale = new Vector3(1, 10, 1);
		cc.transferSound = new AudioClip();
		cc.camera.backgroundColor = Color.blue;
		// A target below the origin selects the below look: mask -1, fog density 0.002, ramp
		// -0.15, a black background, glow, grayscale and the other light on, and cameraIsAbove
		// false.
		cc.target.position = new Vector3(0, -5, 0);
		Run(1);
		ColorCorrectionEffect ramp = cc.GetComponent<ColorCorrectionEffect>();
		Assert.Equal(-1, cc.camera.cullingMask);
		Assert.Equal(0.002f, RenderSettings.fogDensity);
		Assert.Equal(-0.15f, ramp.rampOffsetR);
		Assert.Equal(Color.black, cc.camera.backgroundColor);
		Assert.True(cc.GetComponent<GlowEffect>().enabled && cc.GetComponent<GrayscaleEffect>().enabled && cc.otherLight.enabled);
		Assert.False(wc.cameraIsAbove);
		// Each switch pushes the target 0.2 further from the origin, from -5 to -5.2 and from 5 to
		// 5.2.
		Assert.Equal(-5.2f, cc.target.position.y, 4);
		cc.target.position = new Vector3(0, 5, 0);
		Run(1);
		// -2561 is the above mask, the same one the pickup tests set by hand.
		Assert.Equal(-2561, cc.camera.cullingMask);
		Assert.Equal(0.007f, RenderSettings.fogDensity);
		Assert.Equal(-0.03f, ramp.rampOffsetR);
		// The colour set before the first frame returns on the way back up.
		Assert.Equal(Color.blue, cc.camera.backgroundColor);
		Assert.False(cc.GetComponent<GlowEffect>().enabled || cc.GetComponent<GrayscaleEffect>().enabled || cc.otherLight.enabled);
		Assert.True(wc.cameraIsAbove);
		Assert.Equal(5.2f, cc.target.position.y, 4);
		// Bringing the target back to the origin plays transferSound.
		cc.target.position = Vector3.zero;
		Run(1);
		Assert.Equal(cc.transferSound, cc.audio.lastPlayed);
	}

	[Fact]
	public void ControllerCamera_ZoomsWithinItsLimitsOnlyWhileControlIsEnabled()
	{
		ControllerCamera cc = CameraOverTheWorld(false);
		WorldControl wc = cc.worldController.GetComponent<WorldControl>();
		// The huge scroll value tests the clamps. With control disabled the distance stays at 10.
		Engine.SetAxis("Mouse ScrollWheel", 1e4f);
		Run(1);
		Assert.Equal(10, cc.distance);
		wc.cameraCtrlEnabled = true;
		Run(1);
		// With control enabled, distance clamps to the minimum 5 and the camera sits 5 from the
		// point target.
		Assert.Equal(5, cc.distance);
		Assert.Equal(5, cc.transform.position.magnitude, 4);
		Engine.SetAxis("Mouse ScrollWheel", -1e5f);
		Run(1);
		// A large negative scroll reaches the maximum of 30.
		Assert.Equal(30, cc.distance);
	}

	[Fact]
	public void ControllerCamera_DragsItsRigOnlyOverTheWorld()
	{
		ControllerCamera cc = CameraOverTheWorld(true);
		cc.gameObject.tag = "MainCamera";
		cc.draggingEnabled = true;
		// An xSpeed of 0 keeps Mouse X from orbiting, so only the drag can move anything.
		cc.xSpeed = 0;
		cc.theWorld = Make<Collider>("World");
		Make<Collider>("Rock").transform.position = new Vector3(3, 0, 0);
		Transform rig = new GameObject("Rig").transform;
		cc.transform.parent = rig;
		Engine.mousePosition = new Vector3(712, 384, 0);
		Engine.SetAxis("Mouse X", 1);
		Engine.SetMouseButton(0, true);
		Run(2);
		// The rig does not move while the first press is not over the World collider.
		Assert.Equal(Vector3.zero, rig.position);
		Engine.mousePosition = new Vector3(512, 384, 0);
		Run(2);
		// With the mouse over the world, the rig is dragged to (0, 0, -1).
		Assert.Equal(new Vector3(0, 0, -1), rig.position);
	}

	[Fact]
	public void ControllerCamera_DoesNotOrbitWhileThePlayerPullsStrings()
	{
		ControllerCamera cc = CameraOverTheWorld(true);
		WorldControl wc = cc.worldController.GetComponent<WorldControl>();
		wc.playerIsPullingStrings = true;
		cc.transform.rotation = Quaternion.Euler(30, 0, 0);
		Engine.SetAxis("Mouse X", 1.5f);
		// Button 1 is held while strings are being pulled.
		Engine.SetMouseButton(1, true);
		Run(10);
		// Over the same ten frames the camera turns only 9°, against 90° in the orbit test, and
		// the rotating flag stays false.
		Assert.Equal(-(Quaternion.Euler(30, 9, 0) * Vector3.forward * 10), cc.transform.position);
		Assert.False(wc.playerRotatingCam);
	}

	[Fact]
	public void ControllerCamera_tutorial_OrbitsAndZoomsWithItsSound()
	{
		ControllerCamera_tutorial ct = Make<ControllerCamera_tutorial>("Camera", typeof(AudioSource));
		ct.target = new GameObject("Target").transform;
		ct.audio.clip = new AudioClip { length = 9 };
		Engine.SetAxis("Mouse X", 1.5f);
		Engine.SetAxis("Mouse ScrollWheel", 100);
		Engine.SetMouseButton(0, true);
		Run(10);
		// Each scrolled frame multiplies distance by 0.98, so 10 × 0.98^10 ≈ 8.17.
		Assert.Equal(10 * Math.Pow(0.98, 10), ct.distance, 3);
		// The camera ends on the -x side at that distance, having orbited 90° about y.
		Assert.Equal(new Vector3(-ct.distance, 0, 0), ct.transform.position);
		Assert.True(ct.audio.isPlaying);
		Assert.Equal(1.5f, ct.audio.pitch);
		Engine.SetMouseButton(0, false);
		Run(1);
		Assert.False(ct.audio.isPlaying);
	}

	[Fact]
	public void CameraRenderSettings2_WritesItsValuesBeforeItsCameraRenders()
	{
		CameraRenderSettings2 rs = Make<CameraRenderSettings2>("Camera", typeof(Camera));
		rs.fog = true;
		rs.fogColor = Color.red;
		rs.fogDensity = 0.05f;
		rs.ambientLight = Color.blue;
		rs.haloStrength = 0.5f;
		rs.flareStrength = 0.7f;
		// One recorder sits on the configured camera and one on a second camera. Each stores the
		// settings it sees just before its camera renders.
		RenderSettingsSeen own = rs.gameObject.AddComponent<RenderSettingsSeen>();
		RenderSettingsSeen other = Make<RenderSettingsSeen>("Other Camera", typeof(Camera));
		Run(1);
		// The values are in the order fog, fog colour, density, ambient light, halo and flare.
		Assert.Equal(new object[] { true, Color.red, 0.05f, Color.blue, 0.5f, 0.7f }, own.seen);
		// The next camera renders with the scene's settings again.
		Assert.Equal(new object[] { false, new Color(0.2f, 0.2f, 0.2f), 0f, new Color(0.2f, 0.2f, 0.2f), 0f, 0f }, other.seen);
	}

	[Fact]
	public void ControllerPlayer_FallsLandsTurnsWalksAndJumps()
	{
		MainCamera();
		new GameObject("Lightning_Target");
		ControllerPlayer p = Make<ControllerPlayer>("ImmaPlayer", typeof(CharacterController));
		// It starts 3 above a ground whose top is at 0.
		p.transform.position = new Vector3(0, 3, 0);
		Transform ground = Make<Collider>("Ground").transform;
		ground.position = new Vector3(0, -0.5f, 0);
		ground.localScale = new Vector3(100, 1, 100);
		Run(40);
		// After 40 frames it has landed and rests at y 0.5.
		Assert.Equal(new Vector3(0, 0.5f, 0), p.transform.position);
		Engine.SetAxis("Horizontal", 1);
		// 45 frames of Horizontal turn it in place. The 10 frames of Vertical that follow walk it
		// to (1, 0.5, 0), so the turn ended facing +x.
		Run(45);
		Engine.SetAxis("Horizontal", 0);
		Engine.SetAxis("Vertical", 1);
		Run(10);
		Assert.True(Vector3.Distance(new Vector3(1, 0.5f, 0), p.transform.position) < 1e-3f);
		Engine.SetAxis("Vertical", 0);
		Engine.SetKey("space", true);
		Run(10);
		// Holding space for 10 frames lifts it above 1.5. Fifty frames after release it is back on
		// the ground at 0.5.
		Assert.True(p.transform.position.y > 1.5f);
		Engine.SetKey("space", false);
		Run(50);
		Assert.Equal(0.5f, p.transform.position.y, 4);
	}

	[Fact]
	public void ControllerPlayer_Fire3SwitchesTheMainCamerasMask()
	{
		Camera cam = MainCamera();
		new GameObject("Lightning_Target");
		Make<ControllerPlayer>("ImmaPlayer", typeof(CharacterController), typeof(Camera));
		// Mouse button 2 is pressed as Fire3.
		Engine.SetMouseButton(2, true);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run(1);
		Console.SetOut(console);
		// After one frame the main camera's mask is 512, and the printed line ends with -1.
		Assert.Equal(512, cam.cullingMask);
		Assert.Equal("SWITCH WORLDS! -1", output.ToString().Trim());
	}

	[Fact]
	public void ControllerPlayer_StrafesOnlyWithButton1AndSlowsDiagonals()
	{
		MainCamera();
		new GameObject("Lightning_Target");
		ControllerPlayer p = Make<ControllerPlayer>("ImmaPlayer", typeof(CharacterController));
		Transform ground = Make<Collider>("Ground").transform;
		ground.position = new Vector3(0, -1, 0);
		ground.localScale = new Vector3(100, 1, 100);
		Run(1);
		Engine.SetAxis("Horizontal", 1);
		Engine.SetAxis("Vertical", 1);
		// With both axes at 1 and no button, the player moves only 0.07 in z in one frame: it does
		// not strafe, and diagonal input is slowed.
		Run(1);
		Assert.Equal(new Vector3(0, 0, 0.07f), p.transform.position);
		Engine.SetMouseButton(1, true);
		Run(1);
		// With button 1 held, Horizontal strafes along x.
		Assert.True(p.transform.position.x > 0.07f);
	}

	[Fact]
	public void PickupScript_CarriesAColliderInItsTriggerWhileFire1IsHeld()
	{
		// -2561 is the above mask the pickup needs.
		MainCamera().cullingMask = -2561;
		PickupScript hand = Make<PickupScript>("Hand", typeof(Collider));
		hand.GetComponent<Collider>().isTrigger = true;
		hand.transform.position = new Vector3(1, 2, 3);
		Transform crate = Make<Collider>("Crate").transform;
		crate.position = new Vector3(1, 0, 0);
		// The crate is 250 deep in y and z, so it overlaps the hand's trigger at (1, 2, 3).
		crate.localScale = new Vector3(1, 250, 250);
		Engine.SetMouseButton(0, true);
		Run(2);
		Assert.Equal(hand.transform, crate.parent);
		// While carried, the crate is a child of the hand and sits at (1, -98, 103).
		Assert.Equal(new Vector3(1, -98, 103), crate.position);
		// Released in a frame with no physics step: the next step drops it.
		ReleaseInAFrameWithNoPhysicsStep(0);
		Assert.Null(crate.parent);
	}

	[Fact]
	public void PickupScript_CarriesOnlyWithFire1AndTheAboveMask()
	{
		Camera cam = MainCamera();
		cam.cullingMask = -2561;
		Make<PickupScript>("Hand", typeof(Collider)).GetComponent<Collider>().isTrigger = true;
		Transform crate = Make<Collider>("Crate").transform;
		// With the right mask but Fire1 up, nothing is carried.
		Run(2);
		Assert.Null(crate.parent);
		cam.cullingMask = -1;
		Engine.SetMouseButton(0, true);
		Run(1);
		// With Fire1 down but mask -1, the crate is still not carried.
		Assert.Null(crate.parent);
	}

	[Fact]
	public void DragThis222_FollowsTheMouseOnItsPlaneKeepingItsHeight()
	{
		Camera cam = MainCamera();
		DragThis222 drag = Make<DragThis222>("Block", typeof(Collider));
		// The drag plane has normal z and passes through the block.
		drag.planeNormal = new Vector3(0, 0, 1);
		drag.transform.position = new Vector3(0, -2, 0);
		// Pressing at (512, 251) lands on the block at (0, -2, 0).
		Engine.mousePosition = new Vector3(512, 251, 0);
		Engine.SetMouseButton(0, true);
		Run(1);
		Engine.mousePosition = new Vector3(700, 600, 0);
		Run(1);
		Ray ray = cam.ScreenPointToRay(Engine.mousePosition);
		// This is where the mouse ray crosses the z = 0 plane: step back from the origin along the
		// ray by origin.z / direction.z.
		Vector3 onPlane = ray.origin - ray.direction * (ray.origin.z / ray.direction.z);
		Assert.True(onPlane.x > 2);
		// The block follows the plane point in x but keeps its height of -2.
		Assert.Equal(new Vector3(onPlane.x, -2, 0), drag.transform.position);
	}

	[Fact]
	public void moveStringTargetToMouseClick_TurnsAndPrintsTheObjectUnderTheMouse()
	{
		MainCamera();
		Make<moveStringTargetToMouseClick>("Clicker");
		Transform ball = Make<Collider>("Ball").transform;
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The first frame runs with the mouse elsewhere. At the centre the second frame hits Ball
		// and prints its name.
		Run(1);
		Engine.mousePosition = new Vector3(512, 384, 0);
		Run(1);
		Console.SetOut(console);
		Assert.Equal("Ball", output.ToString().Trim());
		// Ball is turned to a small fixed rotation of 0.2° about x and 0.4° about y.
		Assert.Equal(Quaternion.Euler(0.2f, 0.4f, 0) * Vector3.forward, ball.rotation * Vector3.forward);
	}

	[Fact]
	public void takeAScreenshot_KWritesAPngOfResWidthByResHeight()
	{
		takeAScreenshot shot = Make<takeAScreenshot>("Camera", typeof(Camera));
		shot.resWidth = 4;
		shot.resHeight = 2;
		// Old pngs are removed first so that exactly one new file is expected.
		foreach (string old in Directory.GetFiles(Application.dataPath, "*.png")) File.Delete(old);
		Engine.SetKey("k", true);
		Run(1);
		string file = Assert.Single(Directory.GetFiles(Application.dataPath, "*.png"));
		byte[] png = File.ReadAllBytes(file);
		// The file is deleted before the byte checks, so a failing check leaves no file behind.
		File.Delete(file);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
		Assert.Equal(new byte[] { 0, 0, 0, 4, 0, 0, 0, 2 }, png[16..24]);
	}

	[Fact]
	public void faceToCam_TurnsTowardTheMainCameraAfterItMoves()
	{
		Camera camera = MainCamera();
		faceToCam face = Make<faceToCam>("Sign");
		face.transform.position = new Vector3(2, 0, 0);
		// The sign is checked one frame after the camera moves, so it tracks a moving camera and
		// not just its start.
		Run(1);
		camera.transform.position = new Vector3(2, 5, 3);
		Run(1);
		Vector3 toCamera = (camera.transform.position - face.transform.position).normalized;
		Assert.True(Vector3.Distance(face.transform.TransformDirection(Vector3.forward), toCamera) < 1e-4f);
	}

	[Fact]
	public void rotateThisObj_SpinsFasterEveryStep()
	{
		rotateThisObj spin = Make<rotateThisObj>("Spinner");
		Run(10);
		// After 10 steps the speed has reached 12 and the object has turned 1.5° about y in total.
		Assert.Equal(12, spin.rotateSpeed);
		Assert.Equal(Quaternion.AngleAxis(1.5f, Vector3.up) * Vector3.forward, spin.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void rotateThisObj_ReversesPastMaxRotateSpeedOnANewAxis()
	{
		rotateThisObj spin = Make<rotateThisObj>("Spinner");
		spin.maxRotateSpeed = 4;
		Run(4);
		// Reaching maxRotateSpeed 4 sets switcher and picks a new axis, so dir is no longer 1.
		Assert.True(spin.switcher);
		Assert.Equal(4, spin.rotateSpeed);
		Assert.NotEqual(1, spin.dir);
		Run(10);
		Assert.False(spin.switcher);
		// Ten more steps run the speed down to -4 and clear switcher.
		Assert.Equal(-4, spin.rotateSpeed);
	}

	[Fact]
	public void moveCamDiffuser_SlidesDownAndWrapsTo1018WithANewSpeed()
	{
		Transform diffuser = Make<moveCamDiffuser>("Diffuser").transform;
		Run(1);
		// Each step moves it down by 0.05.
		Assert.Equal(-0.05f, diffuser.position.y, 4);
		Run(2);
		// By the third step it has wrapped to 1.018.
		Assert.Equal(1.018f, diffuser.position.y, 4);
		Run(1);
		// The next fall is one of 0.006, 0.02 or 0.03, the newly picked speed.
		Assert.Contains(Math.Round(1.018f - diffuser.position.y, 4), new[] { 0.006, 0.02, 0.03 });
	}

	[Fact]
	public void pickRandomColor_RecoloursTheChildrensMeshAndTrailMaterialsEveryInterval()
	{
		pickRandomColor pc = Make<pickRandomColor>("Spirit", typeof(pickRandomStringColor));
		pickRandomStringColor ps = pc.GetComponent<pickRandomStringColor>();
		pc.intervalTime = ps.intervalTime = 2;
		pc.newAlpha = ps.newAlpha = 0.6f;
		Renderer mesh = Make<MeshRenderer>("Leaf"), trail = Make<TrailRenderer>("Trail");
		mesh.transform.parent = trail.transform.parent = pc.transform;
		// After three frames both materials are still white.
		Run(3);
		Assert.Equal(Color.white, mesh.material.color);
		Assert.Equal(Color.white, trail.material.color);
		Run(1);
		// The fourth frame recolours both with alpha 0.6.
		Assert.Equal(0.6f, mesh.material.color.a);
		Assert.Equal(0.6f, trail.material.color.a);
		// The mesh and the trail get different colours.
		Assert.NotEqual(mesh.material.color, trail.material.color);
	}

	[Fact]
	public void desaturateSpiritObjects_GreysItsMaterialsAndItsChildrens()
	{
		desaturateSpiritObjects d = Make<desaturateSpiritObjects>("Ghost", typeof(MeshRenderer));
		d.gamma = -0.25f;
		d.renderer.material.color = new Color(1, 0.5f, 0);
		desaturateSpiritObjectsInChildrens dc = Make<desaturateSpiritObjectsInChildrens>("Ghosts", typeof(MeshRenderer));
		dc.gamma = -0.25f;
		dc.newAlpha = 0.5f;
		dc.useShader = 2;
		Renderer kid = Make<MeshRenderer>("Kid");
		kid.transform.parent = dc.transform;
		kid.material.color = new Color(0, 0.5f, 1);
		Run(1);
		// Each grey is the RGB mean plus gamma: (1 + 0.5 + 0) / 3 = 0.5, and 0.5 - 0.25 = 0.25.
		// The alpha becomes 0.3 because no newAlpha is set.
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.3f), d.renderer.material.color);
		Assert.Equal("Transparent/Diffuse", d.renderer.material.shader.name);
		// The parent's white material gives 1 - 0.25 = 0.75. The child's (0, 0.5, 1) also averages
		// 0.5, giving 0.25.
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 0.5f), dc.renderer.material.color);
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.5f), kid.material.color);
		// useShader 2 gives the child VertexLit, while the default 1 gives Diffuse, as the next
		// test shows.
		Assert.Equal("Transparent/VertexLit", kid.material.shader.name);
	}

	[Fact]
	public void desaturateSpiritObjectsInChildrens_UseShader1TakesTransparentDiffuse()
	{
		desaturateSpiritObjectsInChildrens dc = Make<desaturateSpiritObjectsInChildrens>("Ghosts", typeof(MeshRenderer));
		Run(1);
		Assert.Equal("Transparent/Diffuse", dc.renderer.material.shader.name);
	}

	[Fact]
	public void ReverseGravity_PushesItsRigidbodyUp()
	{
		ReverseGravity rg = Make<ReverseGravity>("Balloon", typeof(Rigidbody));
		rg.reverseGravityForce = 20;
		Run(10);
		// Each 0.02 s step adds 0.4 upward and loses 9.81 × 0.02 to gravity, so ten steps give 10
		// × (0.4 - 0.1962) = 2.038.
		Assert.Equal(10 * (0.4f - 9.81f * 0.02f), rg.rigidbody.velocity.y, 3);
		Assert.True(rg.transform.position.y > 0);
		// A frame with no physics step adds no push.
		float v = rg.rigidbody.velocity.y;
		// With no physics steps in this frame, the velocity must not change.
		Engine.physicsSteps = 0;
		Run(1);
		Assert.Equal(v, rg.rigidbody.velocity.y);
	}

	[Fact]
	public void NewBehaviourScript_PrintsTheNameOfAColliderStayingInItsTrigger()
	{
		Make<NewBehaviourScript>("Sensor", typeof(Collider)).GetComponent<Collider>().isTrigger = true;
		Make<Collider>("Rock");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run(2);
		Console.SetOut(console);
		// The expected text is the printed prefix followed by the staying collider's name.
		Assert.Equal("FFFFFFFFFFFFFFFFF Rock", output.ToString().Trim());
	}
}

// Records the render settings that its camera renders with.
public class RenderSettingsSeen : MonoBehaviour
{
	/// <summary>
	/// The six values, in the order they are written, replaced at each pre-render.
	/// </summary>
	public object[] seen;

	/// <summary>
	/// Unity calls OnPreRender on a camera's object just before that camera renders, so this
	/// records the settings in force for it.
	/// </summary>
	public void OnPreRender()
	{
		seen = new object[] { RenderSettings.fog, RenderSettings.fogColor, RenderSettings.fogDensity, RenderSettings.ambientLight, RenderSettings.haloStrength, RenderSettings.flareStrength };
	}
}
