/*
 * Prints the name of each collider staying in this object's trigger, every physics step.
 */
using System;
[Serializable]
public class NewBehaviourScript : UnityEngine.MonoBehaviour
{
	public NewBehaviourScript()
	{
	}

	public void OnTriggerStay(UnityEngine.Collider hit)
	{
		UnityEngine.MonoBehaviour.print("FFFFFFFFFFFFFFFFF " + hit.gameObject.name);
	}

	public void Main()
	{
	}
}
