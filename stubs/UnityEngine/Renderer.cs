// Stand-in for UnityEngine's renderers, MeshFilter, Light, SortingGroup and ShadowCastingMode (engine not available here): they hold the values set on them;
// a renderer is visible while a camera that is on sees its bounds (its mesh's, else a unit quad at its place), and tells its object's scripts as that changes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		static readonly List<Renderer> all = new List<Renderer>();
		Material mat;
		int matOwnerId;
		bool wasVisible;

		public Renderer() { all.Add(this); }

		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy && Camera.Sees(Bounds(), gameObject.layer); } }
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		Bounds Bounds()
		{
			Vector3 at = transform.position, scale = transform.lossyScale;
			MeshFilter filter = GetComponent<MeshFilter>();
			Bounds b = filter != null && filter.sharedMesh != null && filter.sharedMesh.bounds.size != Vector3.zero ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
			Vector3 c = b.center, e = b.extents;
			return new Bounds(at + new Vector3(c.x * scale.x, c.y * scale.y, 0f), 2f * new Vector3(System.Math.Abs(e.x * scale.x), System.Math.Abs(e.y * scale.y), 0f));
		}

		// Each frame, once the scripts have run: a renderer coming into view or going out of it sends OnBecameVisible / OnBecameInvisible.
		internal static void Render()
		{
			all.RemoveAll(r => r.destroyed);
			foreach (Renderer r in all.ToArray())
			{
				if (r.destroyed || r.gameObject == null) continue;
				bool visible = r.isVisible;
				if (visible == r.wasVisible) continue;
				r.wasVisible = visible;
				if (r.gameObject.activeInHierarchy) Physics2D.Message(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}

		public Material sharedMaterial { get { return mat; } set { mat = value; matOwnerId = 0; } }

		// Reading material gives this renderer its own copy, as the engine does.
		public Material material
		{
			get
			{
				if (matOwnerId != GetInstanceID())
				{
					mat = mat != null ? new Material(mat) : new Material();
					matOwnerId = GetInstanceID();
				}
				return mat;
			}
			set { sharedMaterial = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		Mesh theMesh;

		public Mesh sharedMesh { get { return theMesh; } set { theMesh = value; } }
		public Mesh mesh { get { return theMesh ?? (theMesh = new Mesh()); } set { theMesh = value; } }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
	}

	public class SortingGroup : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}
}
