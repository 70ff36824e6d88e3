/*
 * Makes HUD text glitch. The GUIText switches to an error material for 0.02 to 0.15 seconds, then
 * back to the original for 3 to 5.5 seconds, with bit recording which phase is showing.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_HUD_errorScript : UnityEngine.MonoBehaviour
{
	public Material materialOrig;

	public Material materialError;

	public float errorRate;

	public float nextError;

	public bool bit;

	public GUI_HUD_errorScript()
	{
		this.errorRate = 0.2F;
		this.nextError = 0.0F;
		this.bit = false;
	}

	public void Start()
	{
		// Both materials are read by property name from the parent's guiHudStatesUpdater
		// component, so that component must exist on the parent.
		this.materialOrig = (Material)Boo.Lang.Runtime.RuntimeServices.GetProperty(this.transform.parent.GetComponent("guiHudStatesUpdater"), "materialOrig");
		this.materialError = (Material)Boo.Lang.Runtime.RuntimeServices.GetProperty(this.transform.parent.GetComponent("guiHudStatesUpdater"), "materialError");
	}

	public void Update()
	{
		if (UnityEngine.Time.time > this.nextError)
		{
			if (!this.bit)
			{
				this.nextError = UnityEngine.Time.time + UnityEngine.Random.Range(0.02F, 0.15F);
				this.guiText.material = this.materialError;
				this.bit = true;
			}
			else
			{
				this.nextError = UnityEngine.Time.time + UnityEngine.Random.Range(3.0F, 5.5F);
				this.guiText.material = this.materialOrig;
				this.bit = false;
			}
		}
	}

	public void Main()
	{
	}
}
