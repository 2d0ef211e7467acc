using UnityEngine;

public class ReflectionHints : MonoBehaviour
{
	public GameObject target;

	private void Update()
	{
		gameObject.SetActive(!target.activeSelf);
	}
}
