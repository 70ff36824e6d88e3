/*
 * Each physics step sets this object's local X and Z scale to one fifth of the distance between
 * the two assigned objects; for example, objects 10 units apart give a scale of 2.
 */
using UnityEngine;

[System.Serializable]
public class RingHelper : MonoBehaviour
{
    public GameObject stringColliderSource;
    public GameObject stringColliderTarget;
    public void FixedUpdate()
    {
        float length = Vector3.Distance(stringColliderSource.transform.position, stringColliderTarget.transform.position);

        float scaleZ = length / 5;
        Vector3 scale = transform.localScale;
        scale.z = scaleZ;
        transform.localScale = scale;

        float scaleX = length / 5;
        Vector3 scale2 = transform.localScale;
        scale2.x = scaleX;
        transform.localScale = scale2;
    }
    public void Main()
    {
    }
}
