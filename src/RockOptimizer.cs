/*
 * Editor helper for rock meshes: Reset copies the current material's values into fields and swaps
 * in a default material, and OnValidate reapplies those values through a property block, leaving
 * the shared default material unmodified.
 */
using UnityEngine;

public class RockOptimizer : MonoBehaviour {
	
	public Color color;
	public Texture normal;
	public float threshold;
	public float steps;

	public Material defaultMat;

	private void OnValidate()
	{
		MeshRenderer mesh = GetComponent<MeshRenderer>();

		MaterialPropertyBlock properties = new MaterialPropertyBlock();

		properties.SetColor("_DiffuseColor", color);
		properties.SetFloat("_node_2444", threshold);
		properties.SetFloat("_Steps", steps);
		properties.SetTexture("_Normal", normal);

        mesh.SetPropertyBlock(properties);
	}

	void Reset()
	{
		MeshRenderer mesh = GetComponent<MeshRenderer>();

		color = mesh.sharedMaterial.GetColor("_DiffuseColor");
		threshold = mesh.sharedMaterial.GetFloat("_node_2444");
		steps = mesh.sharedMaterial.GetFloat("_Steps");
		normal = mesh.sharedMaterial.GetTexture("_Normal");

		mesh.sharedMaterial = defaultMat;
	}

}
