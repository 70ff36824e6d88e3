/*
 * Fades a GUITexture in or out by changing its alpha by fadeSpeed each frame. Start sets the
 * starting alpha: 1 for fadeIn and 0 for fadeOut. Update then lowers or raises the alpha until it
 * passes 0 or reaches 1, and clears that flag, which ends the fade. With the default 0.01, a full
 * fade takes about 100 frames.
 */
using System;

[Serializable]
public class GUI_Fader : UnityEngine.MonoBehaviour
{
	public bool fade;

	public float fadeSpeed;

	public bool fadeIn;

	public bool fadeOut;

	private UnityEngine.GUITexture fader;

	public GUI_Fader()
	{
		this.fade = true;
		this.fadeSpeed = 0.010F;
		this.fadeIn = false;
		this.fadeOut = false;
	}

	public void Start()
	{
		this.fader = (UnityEngine.GUITexture)this.GetComponent("GUITexture");
		if (this.fadeIn)
		{
			UnityEngine.Color faderColor = this.fader.color;
			faderColor.a = 1;
			this.fader.color = faderColor;
		}
		if (this.fadeOut)
		{
			UnityEngine.Color faderColor = this.fader.color;
			faderColor.a = 0;
			this.fader.color = faderColor;
		}
		// A fadeSpeed below 0.004 starts the texture at alpha 0.6 instead, overriding the values
		// set above.
		if (this.fadeSpeed < 0.0040F)
		{
			UnityEngine.Color faderColor = this.fader.color;
			faderColor.a = 0.6F;
			this.fader.color = faderColor;
		}
	}

	public void Update()
	{
		if (this.fade)
		{
			if (this.fadeIn)
			{
				// The check comes before the step, so alpha can end slightly below 0 (0.005 - 0.01
				// = -0.005) before the flag clears one frame later.
				if (this.fader.color.a > 0)
				{
					UnityEngine.Color faderColor = this.fader.color;
					faderColor.a -= this.fadeSpeed;
					this.fader.color = faderColor;
				}
				else
				{
					this.fadeIn = false;
				}
			}
			if (this.fadeOut)
			{
				if (this.fader.color.a < 1)
				{
					UnityEngine.Color faderColor = this.fader.color;
					faderColor.a += this.fadeSpeed;
					this.fader.color = faderColor;
				}
				else
				{
					this.fadeOut = false;
				}
			}
		}
	}

	public void Main()
	{
	}
}
