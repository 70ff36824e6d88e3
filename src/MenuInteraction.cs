/*
 * Drives a three-item 3D menu from the mouse. Each frame a ray from the cursor is cast up to 100
 * units, and the hit object is matched by name to the menu items. The hovered item takes
 * mouseOverColor and shows its panel, while the others go back to origColor and hide theirs.
 * Releasing the left button starts the fade on item 1, shows the about text on item 2 and quits on
 * item 3. While the about text is active, item 2 keeps its highlight and panel, because every
 * reset skips it then.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class MenuInteraction : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject menuItem1;

	public UnityEngine.GameObject item1Panel;

	public UnityEngine.GameObject menuItem2;

	public UnityEngine.GameObject item2Panel;

	public UnityEngine.GameObject aboutText;

	public UnityEngine.GameObject menuItem3;

	public UnityEngine.GameObject item3Panel;

	public UnityEngine.Color mouseOverColor;

	public UnityEngine.Color origColor;

	public UnityEngine.GameObject currentHoverItem;

	public UnityEngine.GameObject GUIFader;

	public int nextLevelID;

	private UnityEngine.GUITexture fader;

	private UnityEngine.AudioSource menuMusic;

	private bool startFade;

	public MenuInteraction()
	{
		this.startFade = false;
	}

	public void Start()
	{
		this.menuMusic = (UnityEngine.AudioSource)this.GetComponent("AudioSource");
		this.fader = (UnityEngine.GUITexture)this.GUIFader.GetComponent("GUITexture");
		// Every item is reset to the colour item 1 has at start, so all three return to that one
		// colour.
		this.origColor = this.menuItem1.renderer.material.color;
	}

	public void Update()
	{
		UnityEngine.RaycastHit hit;
		UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
		// Once started, the fade runs every frame whatever the mouse does. Alpha rises by 0.005
		// and volume falls by 0.01 per frame, so music at volume 1 is silent after 100 frames. The
		// level loads after alpha passes 1, about 200 frames from 0.
		if (this.startFade)
		{
			UnityEngine.Color faderColor = this.fader.color;
			faderColor.a += 0.0050F;
			this.fader.color = faderColor;
			this.menuMusic.volume = this.menuMusic.volume - 0.010F;
			if (this.fader.color.a > 1)
			{
				UnityEngine.MonoBehaviour.print("LOAD LEVEL " + this.nextLevelID);
				UnityEngine.Application.LoadLevel(this.nextLevelID);
			}
		}
		if (UnityEngine.Physics.Raycast(ray, out hit, 100))
		{
			// Matching is by name, so any object that shares a menu item's name counts as that
			// item.
			if (hit.transform.name == this.menuItem1.name)
			{
				this.menuItem1.renderer.material.color = this.mouseOverColor;
				this.item1Panel.active = true;
				this.currentHoverItem = this.menuItem1;
				if (!this.aboutText.active)
				{
					this.menuItem2.renderer.material.color = this.origColor;
					this.item2Panel.active = false;
				}
				this.menuItem3.renderer.material.color = this.origColor;
				this.item3Panel.active = false;
				if (UnityEngine.Input.GetMouseButtonUp(0))
				{
					this.startFade = true;
					// The about text is hidden so that item 2 is reset like the others while the
					// fade runs.
					this.aboutText.SetActiveRecursively(false);
				}
			}
			else
			{
				if (hit.transform.name == this.menuItem2.name)
				{
					this.menuItem2.renderer.material.color = this.mouseOverColor;
					this.item2Panel.active = true;
					this.currentHoverItem = this.menuItem2;
					this.menuItem1.renderer.material.color = this.origColor;
					this.item1Panel.active = false;
					this.menuItem3.renderer.material.color = this.origColor;
					this.item3Panel.active = false;
					if (UnityEngine.Input.GetMouseButtonUp(0))
					{
						this.aboutText.SetActiveRecursively(true);
					}
				}
				else
				{
					if (hit.transform.name == this.menuItem3.name)
					{
						this.menuItem3.renderer.material.color = this.mouseOverColor;
						this.item3Panel.active = true;
						this.currentHoverItem = this.menuItem3;
						if (!this.aboutText.active)
						{
							this.menuItem2.renderer.material.color = this.origColor;
							this.item2Panel.active = false;
						}
						this.menuItem1.renderer.material.color = this.origColor;
						this.item1Panel.active = false;
						if (UnityEngine.Input.GetMouseButtonUp(0))
						{
							UnityEngine.Application.Quit();
						}
					}
					else
					{
						// A hit on any other object is handled the same as no hit at all.
						this.currentHoverItem = null;
						this.menuItem1.renderer.material.color = this.origColor;
						this.item1Panel.active = false;
						if (!this.aboutText.active)
						{
							this.menuItem2.renderer.material.color = this.origColor;
							this.item2Panel.active = false;
						}
						this.menuItem3.renderer.material.color = this.origColor;
						this.item3Panel.active = false;
					}
				}
			}
		}
		else
		{
			this.currentHoverItem = null;
			this.menuItem1.renderer.material.color = this.origColor;
			this.item1Panel.active = false;
			if (!this.aboutText.active)
			{
				this.menuItem2.renderer.material.color = this.origColor;
				this.item2Panel.active = false;
			}
			this.menuItem3.renderer.material.color = this.origColor;
			this.item3Panel.active = false;
		}
	}

	public void Main()
	{
	}
}
