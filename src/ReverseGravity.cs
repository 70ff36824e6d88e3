/*
 * Pushes the attached rigidbody along world +Y by reverseGravityForce on every physics step.
 */
using UnityEngine;

[System.Serializable]
public class ReverseGravity : MonoBehaviour
{
    public float reverseGravityForce = 1f;
    public void FixedUpdate()
    {
        rigidbody.AddForce(new Vector3(0, reverseGravityForce, 0));
    }
    public void Main()
    {

    }
}
