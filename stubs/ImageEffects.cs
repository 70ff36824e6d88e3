// Stand-ins for the camera image effects of Unity's standard assets. They are renderer parts and
// are not rebuilt: each holds the fields that the scripts read and write.
using UnityEngine;

public class ColorCorrectionEffect : MonoBehaviour
{
	public float rampOffsetR;
	public float rampOffsetG;
	public float rampOffsetB;
}

public class NoiseEffect : MonoBehaviour
{
	public float grainIntensityMax = 1;
}

public class GlowEffect : MonoBehaviour
{
}

public class GrayscaleEffect : MonoBehaviour
{
}

public class MotionBlur : MonoBehaviour
{
}

public class VortexEffect : MonoBehaviour
{
	public Vector2 radius = new Vector2(0.4f, 0.4f);
	public Vector2 center = new Vector2(0.5f, 0.5f);
	public float angle = 50;
}
