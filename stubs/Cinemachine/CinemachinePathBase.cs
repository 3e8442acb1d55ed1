// Stand-in for Cinemachine's CinemachinePathBase and CinemachineSmoothPath (waypoints, plain straight segments).
using UnityEngine;

namespace Cinemachine
{
	public abstract class CinemachinePathBase : MonoBehaviour
	{
		public enum PositionUnits
		{
			PathUnits,
			Distance
		}

		public abstract float PathLength { get; }

		public abstract float ToNativePathUnits(float pos, PositionUnits units);
	}

	public class CinemachineSmoothPath : CinemachinePathBase
	{
		public struct Waypoint
		{
			public Vector3 position;
		}

		public Waypoint[] m_Waypoints = new Waypoint[0];

		private float[] distances;

		public override float PathLength
		{
			get
			{
				BuildDistances();
				return distances[distances.Length - 1];
			}
		}

		public void InvalidateDistanceCache()
		{
			distances = null;
		}

		public override float ToNativePathUnits(float pos, PositionUnits units)
		{
			if (units == PositionUnits.PathUnits || m_Waypoints.Length < 2)
			{
				return pos;
			}
			BuildDistances();
			for (int i = 1; i < distances.Length; i++)
			{
				if (pos < distances[i])
				{
					return i - 1 + (pos - distances[i - 1]) / (distances[i] - distances[i - 1]);
				}
			}
			return m_Waypoints.Length - 1;
		}

		private void BuildDistances()
		{
			if (distances != null && distances.Length == System.Math.Max(1, m_Waypoints.Length))
			{
				return;
			}
			distances = new float[System.Math.Max(1, m_Waypoints.Length)];
			for (int i = 1; i < m_Waypoints.Length; i++)
			{
				// Here the distances are straight lines between waypoints, whereas Cinemachine's
				// smooth path measures along a curved spline through them.
				distances[i] = distances[i - 1] + (m_Waypoints[i].position - m_Waypoints[i - 1].position).magnitude;
			}
		}
	}
}
