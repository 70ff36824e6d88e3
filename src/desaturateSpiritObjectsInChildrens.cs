/*
 * Gives the same grey, translucent look to every MeshRenderer under this object, itself included,
 * once at startup. Each material's RGB average plus gamma becomes its grey level and newAlpha
 * becomes its alpha. useShader picks Transparent/Diffuse when it is 1 and Transparent/VertexLit
 * for any other value.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class desaturateSpiritObjectsInChildrens : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color newColor;
    public float newAlpha;
    public float gamma;
    public int useShader;
    private UnityEngine.Material[] mats;
    public desaturateSpiritObjectsInChildrens()
    {
        this.newAlpha = 0.300000f;
        this.gamma = 0.200000f*-1;
        this.useShader = 1;
    }

    public void Start()
    {
        // Both shaders are looked up once, before the loop, and shared by all materials.
        UnityEngine.Shader shader = UnityEngine.Shader.Find("Transparent/Diffuse");
        UnityEngine.Shader shader2 = UnityEngine.Shader.Find("Transparent/VertexLit");
        object slaves = this.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer));
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(slaves);
        while (enumerator.MoveNext()) {
            UnityEngine.MeshRenderer slave = ((UnityEngine.MeshRenderer) (Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(UnityEngine.MeshRenderer))));
            // mats is overwritten for each renderer, so after Start it holds only the last
            // renderer's materials.
            this.mats = slave.materials;
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, slave);
            {
                for (int i = 0; i < this.mats.Length; i++) {
                    float col1 = this.mats[i].color.r;
                    float col2 = this.mats[i].color.g;
                    float col3 = this.mats[i].color.b;
                    // A negative gamma darkens the grey; for example an average of 0.5 with the
                    // default -0.2 gives 0.3.
                    float greyCol = ((col1 + col2 + col3)/3) + this.gamma;
                    this.mats[i].color = new UnityEngine.Color(greyCol,greyCol,greyCol, this.newAlpha);
                    if(this.useShader == 1){
                        this.mats[i].shader = shader;
                    } else {
                        this.mats[i].shader = shader2;
                    }
                }
            }
        }
    }

    public void Main()
    {
    }
}
