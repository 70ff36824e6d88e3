/*
 * Runs a step-driven colour sequence on this object's GUITexture, then asks the world controller
 * to load the next level. The integer state must be set from outside, for example to 1, to start.
 * It steps through fixed colours c1 to c4, then a c5 wait-and-fade phase that repeats nine times
 * with a shorter wait each round, then c6 and c7. The state checks are separate ifs, so a state
 * that advances also runs the next state's block in the same FixedUpdate.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ScreenTransitionFlicker_backup : MonoBehaviour
{
	public bool flickerEnabled;

	public int state;

	public int flickerPause;

	public int f;

	public int count3;

	private GameObject worldController;

	private object worldCtrl;

	public Color c1;

	public Color c2;

	public Color c3;

	public Color c4;

	public Color c5;

	public Color c6;

	public Color c7;

	public int fD;

	public ScreenTransitionFlicker_backup()
	{
		f = 0;
		// This is the wait before the first c5 fade. It drops by 2 after each fade, giving 15, 13,
		// 11 and so on, so by the ninth round it is -1 and the fade starts at once.
		fD = 15;
	}

	public void Start()
	{
		worldController = GameObject.Find("World Control");
		worldCtrl = worldController.GetComponent("WorldControl");
	}

	public void FixedUpdate()
	{
		flickerEnabled = (((bool)(RuntimeServices.GetProperty(worldCtrl, "enableCameraFlicker"))));
		object texture1 = gameObject.GetComponent("GUITexture");
		if (state == 1)
		{
			RuntimeServices.SetProperty(texture1, "color", c1);
			// With flickerPause 2, f reaches 3 on the third step, so each of c1 to c4 holds for
			// flickerPause + 1 steps.
			f = checked(f + 1);
			if (f > flickerPause)
			{
				state = 2;
				f = 0;
			}
		}
		if (state == 2)
		{
			RuntimeServices.SetProperty(texture1, "color", c2);
			f = checked(f + 1);
			if (f > flickerPause)
			{
				state = 3;
				f = 0;
			}
		}
		if (state == 3)
		{
			RuntimeServices.SetProperty(texture1, "color", c3);
			f = checked(f + 1);
			if (f > flickerPause)
			{
				state = 4;
				f = 0;
			}
		}
		if (state == 4)
		{
			RuntimeServices.SetProperty(texture1, "color", c4);
			f = checked(f + 1);
			if (f > flickerPause)
			{
				state = 5;
				f = 0;
			}
		}
		if (state == 5)
		{
			if (f > fD)
			{
				object alpha = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(texture1, "color"), "a"), 0.1f);
				object color = RuntimeServices.GetProperty(texture1, "color");
				// Color is a struct, so the alpha is changed on a copy, and the copy must be
				// written back to the texture to take effect.
				RuntimeServices.SetProperty(color, "a", alpha);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(texture1, "color", color) });
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(RuntimeServices.GetProperty(texture1, "color"), "a"), 0)))
				{
					object resetColor = RuntimeServices.GetProperty(texture1, "color");
					RuntimeServices.SetProperty(resetColor, "a", 1);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(texture1, "color", resetColor) });
					f = 0;
					count3 = checked(count3 + 1);
					fD = checked(fD - 2);
				}
				if (count3 == 9)
				{
					f = 0;
					state = 6;
				}
			}
			else
			{
				f = checked(f + 1);
				RuntimeServices.SetProperty(texture1, "color", c5);
			}
		}
		if (state == 6)
		{
			if (f > 10)
			{
				RuntimeServices.SetProperty(texture1, "color", c7);
				state = 7;
			}
			else
			{
				f = checked(f + 1);
				RuntimeServices.SetProperty(texture1, "color", c6);
			}
		}
		if (state == 7)
		{
			f = checked(f + 1);
			if (f > 25)
			{
				// This repeats on every later step once f passes 25, counting on from the value f
				// had when state 6 ended.
				RuntimeServices.SetProperty(worldCtrl, "loadNextLevel", true);
			}
		}
	}

	public void Main()
	{
	}
}
