/*
 * Whenever the component is validated in the editor, copies the inspector's UVs onto the shared
 * mesh, so every user of that mesh sees them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetUVs : MonoBehaviour
{
	public Vector2[] UVs;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnValidate ()
	{
		GetComponent<MeshFilter>().sharedMesh.uv = UVs;
	}
}
