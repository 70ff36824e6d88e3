/*
 * Pressing K renders this camera into an offscreen texture at resWidth by resHeight, copies it to
 * an RGB texture, and saves a PNG in Application.dataPath named by local time in the pattern
 * dd-MM-yyyy_HH-mm-ss.
 */
using UnityEngine;

[System.Serializable]
public class takeAScreenshot : MonoBehaviour {
	
	public int resWidth		= 4200;
	public int resHeight	= 2625;
	
	public void Update()
		{
		if(Input.GetKeyDown("k"))
			{
		    RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
		    camera.targetTexture = rt;
		    Texture2D screenShotTarget = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		    camera.Render();
		    // ReadPixels reads from RenderTexture.active, so it is set just before the read and
		    // cleared after it, and targetTexture is reset so the camera draws to the screen
		    // again.
		    RenderTexture.active = rt;
		    screenShotTarget.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		    RenderTexture.active = null;
		    camera.targetTexture = null;
		    Destroy(rt);
		    byte[] bytes = screenShotTarget.EncodeToPNG();
		    Destroy(screenShotTarget);
		    System.IO.File.WriteAllBytes(Application.dataPath + "/" + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") +".png", bytes);
		    }
	    }
	    
}
