using System.Collections;
using DG.Tweening;
using UnityEngine;

public class WaterManager : MonoBehaviour
{
	public float TransitionTime;

	public static WaterManager Instance { get; private set; }
	private void Awake()
	{
		// If there is an instance, and it's not me, delete myself.
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(this);
		}
	}

	IEnumerator ToLightMode()
	{
		yield return null;
	}
	IEnumerator ToDarkMode()
	{
		yield return null;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void StartLightMode()
	{
		StartCoroutine(ToLightMode());
	}

	public void StartDarkMode()
	{
		StartCoroutine(ToDarkMode());
	}
}
