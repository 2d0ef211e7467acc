/*
 * Each frame, child renderers are shown only while target is inactive.
 */
using UnityEngine;

public class ReflectionHints : MonoBehaviour
{
	public GameObject target;

	private void Update()
	{
		foreach (Renderer hint in GetComponentsInChildren<Renderer>())
			hint.enabled = !target.activeSelf;
	}
}
