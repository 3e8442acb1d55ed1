// Stand-in for UnityEngine's Mesh (engine not available here): it keeps its vertices, triangles and uvs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Bounds bounds { get; set; }

		public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
		public void SetTriangles(List<int> inTriangles, int submesh) { SetTriangles(inTriangles, submesh, true); }
		public void SetTriangles(List<int> inTriangles, int submesh, bool calculateBounds)
		{
			triangles = inTriangles.ToArray();
			if (calculateBounds) RecalculateBounds();
		}
		/// <summary>
		/// Only channel 0 is kept; Unity also stores the other uv channels.
		/// </summary>
		public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); }

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			// Every normal is set to (0, 0, -1) whatever the triangles, while Unity computes the
			// normals from the faces.
			for (int i = 0; i < n.Length; i++) n[i] = new Vector3(0f, 0f, -1f);
			normals = n;
		}
	}
}
