/*
 * Keeps per-candle colour and threshold in a MaterialPropertyBlock so the candles can share
 * defaultMat. OnValidate pushes the values whenever they change, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
public class CandleOptimizer : MonoBehaviour
{
	public Color color;
	public float threshold;

	public Material defaultMat;

	private void OnValidate()
	{
		MeshRenderer mr = GetComponent<MeshRenderer>();
		MaterialPropertyBlock mpb = new();
		mpb.SetColor("_DiffuseColor", color);
		mpb.SetFloat("_node_2444", threshold);
		mr.SetPropertyBlock(mpb);
	}

	private void Reset()
	{
		MeshRenderer mr = GetComponent<MeshRenderer>();
		// Both values are read before the shared material is replaced, so they carry over from the
		// old material.
		color = mr.sharedMaterial.GetColor("_DiffuseColor");
		threshold = mr.sharedMaterial.GetFloat("_node_2444");
		mr.sharedMaterial = defaultMat;
	}
}
