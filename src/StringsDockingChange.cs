/*
 * Deforms a mesh with Perlin noise while it is docked, and switches it between an opaque and a
 * transparent shader. Each physics step reads five docking slots (docking1ConnectedTo to
 * docking5ConnectedTo) from the WorldControl component through Boo late binding. If any slot holds
 * an object whose name equals this object's name, the target mesh, or every child mesh when
 * thisObjectHasChilds is set, has its x and z coordinates pushed by noise and gets the "Diffuse"
 * shader. If no slot matches, the renderers get "Transparent/Diffuse". The original vertices are
 * cached the first time a mesh is deformed, so each frame's offsets start from the undeformed
 * shape and do not build up. Start must run before FixedUpdate, because it finds the world
 * controller and creates the noise source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Reflection;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class StringsDockingChange : MonoBehaviour
{
    private GameObject worldController;
    private bool undoChanges = false;
    private bool switcher = false;
    private System.Object spawner1Target;
    private System.Object spawner2Target;
    public GameObject meshCrumbleThisObject;
    public bool thisObjectHasChilds = false;
    public float meshCrumbleScale = 1F;
    public float meshCrumbleSpeed = 1F;
    public bool meshCrumbleRecalculateNormals = false;
    private Vector3[] baseVertices;
    /// <summary>
    /// Original vertex arrays for each child mesh, keyed by mesh instance and filled the first time
    /// that mesh is seen.
    /// </summary>
    private Dictionary<Mesh, Vector3[]> kidsBaseVertices = new Dictionary<Mesh, Vector3[]>();
    /// <summary>
    /// Created in Start, which Unity calls before the first FixedUpdate, so the deformation methods
    /// can rely on it.
    /// </summary>
    private Perlin noise;
    private System.Object worldCtrl;
    private bool connected = false;
    private Mesh origMesh;
    private bool emitted = false;
    private int u = 0;
    private int d = 0;
    private float origScaleX;
    private float q;
    private bool b;
    private bool activate;
    private System.Object kids;
    private System.Object kids2;

    public virtual void Start()
    {
        // Needs an active object named "World Control" with a WorldControl component, because
        // FixedUpdate reads its docking slots on every step.
        worldController = GameObject.Find("World Control");
        worldCtrl = worldController.GetComponent("WorldControl");
        noise = new Perlin();
    }

    public virtual void FixedUpdate()
    {
        // Docking is matched by name, not by reference, so any object sharing this name also
        // matches. The null test comes first so that "name" is never read from an empty slot.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking1ConnectedTo"), null) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking1ConnectedTo"), "name"), this.name))
        {
            activate = true;
        }
        else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking2ConnectedTo"), null) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking2ConnectedTo"), "name"), this.name))
        {
            activate = true;
        }
        else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking3ConnectedTo"), null) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking3ConnectedTo"), "name"), this.name))
        {
            activate = true;
        }
        else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking4ConnectedTo"), null) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking4ConnectedTo"), "name"), this.name))
        {
            activate = true;
        }
        else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking5ConnectedTo"), null) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(worldCtrl, "docking5ConnectedTo"), "name"), this.name))
        {
            activate = true;
        }
        else
        {
            // Undocked: only the shader is reverted. The vertices are not restored, so the mesh
            // keeps the shape of its last deformed frame.
            activate = false;
            if (thisObjectHasChilds)
            {
                // GetComponentsInChildren also returns a MeshRenderer on meshCrumbleThisObject
                // itself, so the parent's material is switched as well.
                kids2 = meshCrumbleThisObject.GetComponentsInChildren(typeof(MeshRenderer));
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(kids2);
                while (enumerator.MoveNext())
                {
                    MeshRenderer el = (MeshRenderer) RuntimeServices.Coerce(enumerator.Current, typeof(MeshRenderer));
                    el.material.shader = Shader.Find("Transparent/Diffuse");
                    UnityRuntimeServices.Update(enumerator, el);
                }
            }
            else
            {
                meshCrumbleThisObject.renderer.material.shader = Shader.Find("Transparent/Diffuse");
            }
        }


        // activate is recomputed on every step, so deformation runs only on steps where a slot
        // matches.
        if (activate)
        {
            if (thisObjectHasChilds)
            {
                // The meshes are deformed first, and then each child renderer is set back to the
                // opaque shader.
                MeshCrumbleInKids();


                kids2 = meshCrumbleThisObject.GetComponentsInChildren(typeof(MeshRenderer));
                IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(kids2);
                while (enumerator2.MoveNext())
                {
                    MeshRenderer el2 = (MeshRenderer) RuntimeServices.Coerce(enumerator2.Current, typeof(MeshRenderer));
                    el2.material.shader = Shader.Find("Diffuse");
                    UnityRuntimeServices.Update(enumerator2, el2);
                }
            }
            else
            {
                MeshCrumble();
                meshCrumbleThisObject.renderer.material.shader = Shader.Find("Diffuse");
            }                
        }  
    }
    public virtual void MeshCrumble()
    {
        // In Unity, reading MeshFilter.mesh gives this object its own mesh instance, so the vertex
        // writes below do not change a shared mesh asset.
        Mesh origMesh = (Mesh)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(meshCrumbleThisObject.GetComponent(typeof(MeshFilter)), "mesh"), typeof(Mesh)));
        // The originals are captured only once. Later calls displace from this saved array, not
        // from the already moved vertices.
        if (Boo.Lang.Runtime.RuntimeServices.op_Equality(baseVertices, null))
        {
            baseVertices = origMesh.vertices;
        }
        Vector3[] vertices = new Vector3[baseVertices.Length];
        // Each axis gets a different constant offset, so x and z sample separate regions of the
        // noise. Example: Time.time 2 and speed 1.5 give timeX 3.1365 and timeZ 5.5564.
        float timeX = Time.time * meshCrumbleSpeed + 0.1365143F;
        float timeY = Time.time * meshCrumbleSpeed + 1.21688F;
        float timeZ = Time.time * meshCrumbleSpeed + 2.5564F;
        int i = 0;
        while (i < vertices.Length)
        {
            Vector3 vertex = baseVertices[i];
            // Displacement is the noise value times meshCrumbleScale; y is left unchanged.
            // Example: x 0.5, noise 0.2, scale 1 gives x 0.7. The z sample below uses this already
            // updated x.
            vertex.x = vertex.x + noise.Noise(timeX + vertex.x, timeX + vertex.y, timeX + vertex.z) * meshCrumbleScale;
            vertex.z = vertex.z + noise.Noise(timeZ + vertex.x, timeZ + vertex.y, timeZ + vertex.z) * meshCrumbleScale;
            vertices[i] = vertex;
            i++;
        }
        // The whole array is assigned at once. The bounds are then recalculated so that culling
        // uses the new extent.
        origMesh.vertices = vertices;
        // Normals are recalculated only when requested, which avoids that cost on each frame.
        if (meshCrumbleRecalculateNormals)
        {
            origMesh.RecalculateNormals();
        }
        origMesh.RecalculateBounds();
    }

    public virtual void MeshCrumbleInKids()
    {
        // Goes through every MeshFilter under the target, including one on the target itself, and
        // applies the same noise as MeshCrumble to each.
        kids = meshCrumbleThisObject.GetComponentsInChildren(typeof(MeshFilter));
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(kids);
        while (enumerator.MoveNext())
        {
            MeshFilter el = (MeshFilter) RuntimeServices.Coerce(enumerator.Current, typeof(MeshFilter));
            Mesh origMesh = (Mesh)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(el.GetComponent(typeof(MeshFilter)), "mesh"), typeof(Mesh)));
            UnityRuntimeServices.Update(enumerator, el);
            // The first time a mesh instance is seen, its current vertices become its baseline.
            if (!kidsBaseVertices.ContainsKey(origMesh))
            {
                kidsBaseVertices[origMesh] = origMesh.vertices;
            }
            // The shared baseVertices field is pointed at the current child's baseline, so after
            // the loop it holds the last child's array.
            baseVertices = kidsBaseVertices[origMesh];
            Vector3[] vertices = new Vector3[baseVertices.Length];
            float timeX = Time.time * meshCrumbleSpeed + 0.1365143F;
            float timeY = Time.time * meshCrumbleSpeed + 1.21688F;
            float timeZ = Time.time * meshCrumbleSpeed + 2.5564F;
            int i = 0;
            while (i < vertices.Length)
            {
                Vector3 vertex = baseVertices[i];
                vertex.x = vertex.x + noise.Noise(timeX + vertex.x, timeX + vertex.y, timeX + vertex.z) * meshCrumbleScale;
                vertex.z = vertex.z + noise.Noise(timeZ + vertex.x, timeZ + vertex.y, timeZ + vertex.z) * meshCrumbleScale;
                vertices[i] = vertex;
                i++;
            }
            origMesh.vertices = vertices;
            if (meshCrumbleRecalculateNormals)
            {
                origMesh.RecalculateNormals();
            }
            origMesh.RecalculateBounds();            
        }        
    }
    public virtual void Main()
    {
    }
}
