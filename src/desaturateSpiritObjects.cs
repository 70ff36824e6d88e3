/*
 * Turns every material on this object's renderer into a translucent grey once at startup. For each
 * material it averages red, green and blue, shifts that average by gamma, applies newAlpha and
 * switches the shader to Transparent/Diffuse.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class desaturateSpiritObjects : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color newColor;
    public float newAlpha;
    public float gamma;
    private UnityEngine.Material[] mats;
    public desaturateSpiritObjects()
    {
        this.newAlpha = 0.300000f;
        this.gamma = 0.200000f*-1;
    }

    public void Start()
    {
        this.mats = this.renderer.materials;
        {
            for (int i = 0; i < this.mats.Length; i++) {
                float col1 = this.mats[i].color.r;
                float col2 = this.mats[i].color.g;
                float col3 = this.mats[i].color.b;
                // With the default gamma of -0.2, a colour of (0.6, 0.3, 0.9) averages to 0.6 and
                // becomes grey 0.4.
                float greyCol = ((col1 + col2+ col3)/3) + this.gamma;
                this.mats[i].color = new UnityEngine.Color(greyCol,greyCol,greyCol, this.newAlpha);
                this.mats[i].shader = UnityEngine.Shader.Find("Transparent/Diffuse");
            }
        }
    }

    public void Main()
    {
    }
}
