/*
 * Gives one camera its own fog, ambient light, halo and flare strength by writing stored values
 * into the global RenderSettings just before that camera renders, and putting the global values
 * back after it. The stored values default to the scene's settings when the component is created
 * or reset in the editor.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

[Serializable]
[AddComponentMenu("Rendering/Per Camera Render Settings2")]
[RequireComponent(typeof(Camera))]
public class CameraRenderSettings2 : MonoBehaviour
{
    public bool fog;
    public Color fogColor;
    public float fogDensity;
    public Color ambientLight;
    public float haloStrength;
    public float flareStrength;
    private bool globalFog;
    private Color globalFogColor;
    private float globalFogDensity;
    private Color globalAmbientLight;
    private float globalHaloStrength;
    private float globalFlareStrength;

    public CameraRenderSettings2()
    {
        // Captures the global values at construction, so an unedited component reproduces the
        // scene's look.
        this.fog = RenderSettings.fog;
        this.fogColor = RenderSettings.fogColor;
        this.fogDensity = RenderSettings.fogDensity;
        this.ambientLight = RenderSettings.ambientLight;
        this.haloStrength = RenderSettings.haloStrength;
        this.flareStrength = RenderSettings.flareStrength;
    }

    public virtual void OnPreRender()
    {
        // The global values are kept for OnPostRender, so other cameras render with them.
        this.globalFog = RenderSettings.fog;
        this.globalFogColor = RenderSettings.fogColor;
        this.globalFogDensity = RenderSettings.fogDensity;
        this.globalAmbientLight = RenderSettings.ambientLight;
        this.globalHaloStrength = RenderSettings.haloStrength;
        this.globalFlareStrength = RenderSettings.flareStrength;
        RenderSettings.fog = this.fog;
        RenderSettings.fogColor = this.fogColor;
        RenderSettings.fogDensity = this.fogDensity;
        RenderSettings.ambientLight = this.ambientLight;
        RenderSettings.haloStrength = this.haloStrength;
        RenderSettings.flareStrength = this.flareStrength;
    }

    public virtual void OnPostRender()
    {
        RenderSettings.fog = this.globalFog;
        RenderSettings.fogColor = this.globalFogColor;
        RenderSettings.fogDensity = this.globalFogDensity;
        RenderSettings.ambientLight = this.globalAmbientLight;
        RenderSettings.haloStrength = this.globalHaloStrength;
        RenderSettings.flareStrength = this.globalFlareStrength;
    }

    public virtual void Reset()
    {
        this.fog = RenderSettings.fog;
        this.fogColor = RenderSettings.fogColor;
        this.fogDensity = RenderSettings.fogDensity;
        this.ambientLight = RenderSettings.ambientLight;
        this.haloStrength = RenderSettings.haloStrength;
        this.flareStrength = RenderSettings.flareStrength;
    }

    public virtual void Main()
    {
    }
}
