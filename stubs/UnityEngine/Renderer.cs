// Stand-in for UnityEngine's renderers, MeshFilter, Light, SortingGroup and ShadowCastingMode (engine not available here): they hold the values set on them.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		int matOwnerId;

		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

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
