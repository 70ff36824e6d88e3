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
			float a = 1;
			UnityEngine.Color temp_color_0 = this.fader.color;
			temp_color_0.a = a;
			UnityEngine.Color temp_pos_1;
			this.fader.color = temp_pos_1 = temp_color_0;
		}
		if (this.fadeOut)
		{
			float a = 0;
			UnityEngine.Color temp_color_2 = this.fader.color;
			temp_color_2.a = a;
			UnityEngine.Color temp_pos_3;
			this.fader.color = temp_pos_3 = temp_color_2;
		}
		// A fadeSpeed below 0.004 starts the texture at alpha 0.6 instead, overriding the values
		// set above.
		if (this.fadeSpeed < 0.0040F)
		{
			float a = 0.6F;
			UnityEngine.Color temp_color_4 = this.fader.color;
			temp_color_4.a = a;
			UnityEngine.Color temp_pos_5;
			this.fader.color = temp_pos_5 = temp_color_4;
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
					float a = this.fader.color.a - this.fadeSpeed;
					UnityEngine.Color temp_color_0 = this.fader.color;
					temp_color_0.a = a;
					UnityEngine.Color temp_pos_1;
					this.fader.color = temp_pos_1 = temp_color_0;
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
					float a = this.fader.color.a + this.fadeSpeed;
					UnityEngine.Color temp_color_2 = this.fader.color;
					temp_color_2.a = a;
					UnityEngine.Color temp_pos_3;
					this.fader.color = temp_pos_3 = temp_color_2;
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
