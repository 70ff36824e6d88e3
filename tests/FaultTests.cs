using UnityEngine;
using Xunit;

// The two faults a player sees (issue 6).
public class FaultTests : SceneTest
{
	[Fact]
	public void faceToCam_TurnsTowardTheMainCameraAfterItMoves()
	{
		Camera camera = MainCamera();
		faceToCam face = Make<faceToCam>("Sign");
		face.transform.position = new Vector3(2, 0, 0);
		Run(1);
		camera.transform.position = new Vector3(2, 5, 3);
		Run(1);
		Vector3 toCamera = (camera.transform.position - face.transform.position).normalized;
		Assert.True(Vector3.Distance(face.transform.TransformDirection(Vector3.forward), toCamera) < 1e-4f);
	}

	[Fact]
	public void mouseCursor3D_TypesTheWholeInfoTextOfTheHoveredObject()
	{
		MainCamera();
		Make<WorldControl>("World Control").enabled = false;
		cursorInfoText info = Make<cursorInfoText>("Factory", typeof(Collider));
		info.infoText = "Smog rises from the factory 30";
		mouseCursor3D cursor = Make<mouseCursor3D>("Cursor", typeof(MeshRenderer), typeof(AudioSource));
		cursor.transform.parent = new GameObject("Cursor Root").transform;
		cursor.lookAtTarget = info.transform;
		cursor.infoTextObj = Make<TextMesh>("Info Text").gameObject;
		cursor.infoTextBG = new GameObject("Info Background");
		Engine.mousePosition = new Vector3(512, 384, 0);
		Run(100);
		Assert.Equal(info.infoText, cursor.infoText.text);
	}
}
