// Stand-in for Water2DTool's Water2D_Tool and Water2D_Simulation (hold what is set, draw and simulate nothing).
using UnityEngine;

namespace Water2DTool
{
	public class Water2D_Tool : MonoBehaviour
	{
		public Vector2[] handlesPosition = new Vector2[4];

		public void RecreateWaterMesh()
		{
		}
	}

	public class Water2D_Simulation : MonoBehaviour
	{
		public void GenerateWavesFromPos(Vector2 position, float radius, float velocity)
		{
		}
	}
}
