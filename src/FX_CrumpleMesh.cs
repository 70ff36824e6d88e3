/*
 * Warps this object's mesh every frame with Perlin noise. Each vertex is moved on x, y and z by
 * noise sampled at its rest position shifted by scaled time, multiplied by scale. The mesh's
 * bounds are then rebuilt to match, and so are its normals when recalculateNormals is set.
 */
using System;
[Serializable]
public class FX_CrumpleMesh : UnityEngine.MonoBehaviour
{
	public float scale;

	public float speed;

	public bool recalculateNormals;

	private UnityEngine.Vector3[] baseVertices;

	private Perlin noise;

	public FX_CrumpleMesh()
	{
		this.scale = 1.0F;
		this.speed = 1.0F;
		this.recalculateNormals = false;
	}

	public void Start()
	{
		this.noise = new Perlin();
	}

	public void Update()
	{
		UnityEngine.Mesh mesh = ((UnityEngine.MeshFilter)this.GetComponent(typeof(UnityEngine.MeshFilter))).mesh;
		// The rest vertices are copied only on the first frame, so every frame starts from them
		// and the offsets never build up.
		if (this.baseVertices == null)
		{
			this.baseVertices = mesh.vertices;
		}
		UnityEngine.Vector3[] vertices = new UnityEngine.Vector3[this.baseVertices.Length];
		// A different offset for each axis keeps the x, y and z noise from moving in step.
		float dx = (UnityEngine.Time.time * this.speed) + 0.1365143F;
		float dy = (UnityEngine.Time.time * this.speed) + 1.21688F;
		float dz = (UnityEngine.Time.time * this.speed) + 2.5564F;
		for (int i = 0; i < vertices.Length; i++)
		{
			UnityEngine.Vector3 vert = this.baseVertices[i];
			vert.x += (this.noise.Noise(dx + vert.x, dx + vert.y, dx + vert.z) * this.scale);
			vert.y += (this.noise.Noise(dy + vert.x, dy + vert.y, dy + vert.z) * this.scale);
			vert.z += (this.noise.Noise(dz + vert.x, dz + vert.y, dz + vert.z) * this.scale);
			vertices[i] = vert;
		}
		mesh.vertices = vertices;
		if (this.recalculateNormals)
		{
			mesh.RecalculateNormals();
		}
		mesh.RecalculateBounds();
	}

	public void Main()
	{
	}
}
