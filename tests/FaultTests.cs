using UnityEngine;
using Xunit;

// The faults a player sees in faceToCam and in mouseCursor3D's typed text.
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
		// One letter every letterPause (0.2 s), however long the pointer rests on it.
		Run(100);
		Assert.Equal(info.infoText[..10], cursor.infoText.text);
		Run(200);
		Assert.Equal(info.infoText, cursor.infoText.text);
		// An object without an info text under the pointer shows none.
		info.transform.position = new Vector3(0, 50, 0);
		Make<Collider>("Rock");
		Run(1);
		Assert.Equal("", cursor.infoText.text);
	}
}
