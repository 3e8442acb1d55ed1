// Stand-in for Cinemachine's CinemachineDollyCart (moves its distance along its path by its speed each frame).
using UnityEngine;

namespace Cinemachine
{
	public class CinemachineDollyCart : MonoBehaviour
	{
		public CinemachinePathBase m_Path;
		public float m_Speed;
		public float m_Position;

		void Update()
		{
			m_Position += m_Speed * Time.deltaTime;
			if (m_Path != null && m_Position > m_Path.PathLength)
			{
				m_Position = m_Path.PathLength;
			}
		}
	}
}
