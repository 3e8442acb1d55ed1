// Stand-in for UnityEngine's Camera (engine not available here): a plain orthographic mapping around the camera's position.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Nothing = 4,
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public Camera() { all.Add(this); }

		public float orthographicSize { get; set; } = 5f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }
		// The layers it draws (the host's scene sets those of the cameras that draw only the UI).
		public int cullingMask { get; set; } = -1;

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

		// Whether a camera that is on and draws the layer has the box in its view.
		internal static bool Sees(Bounds b, int layer)
		{
			all.RemoveAll(c => c.destroyed);
			foreach (Camera c in all)
			{
				if (!c.isActiveAndEnabled || (c.cullingMask & (1 << layer)) == 0) continue;
				Vector3 d = b.center - c.transform.position;
				if (System.Math.Abs(d.x) <= b.extents.x + c.orthographicSize * c.pixelWidth / c.pixelHeight && System.Math.Abs(d.y) <= b.extents.y + c.orthographicSize) return true;
			}
			return false;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - pixelWidth * 0.5f) * UnitsPerPixel, c.y + (position.y - pixelHeight * 0.5f) * UnitsPerPixel, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / UnitsPerPixel + pixelWidth * 0.5f, (position.y - c.y) / UnitsPerPixel + pixelHeight * 0.5f, position.z - c.z);
		}
	}
}
