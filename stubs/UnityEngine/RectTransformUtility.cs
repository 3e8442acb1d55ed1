// Stand-in for UnityEngine's RectTransformUtility (engine not available here): a screen point taken onto the rectangle's plane.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// Without a camera (an overlay canvas) screen and world coordinates are the same.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			float planeZ = rect.position.z;
			worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, planeZ) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, planeZ - cam.transform.position.z));
			return true;
		}
	}
}
