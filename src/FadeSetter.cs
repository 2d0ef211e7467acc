/*
 * Until it triggers, fades a post-process effect as the player nears this object along its local z
 * axis. When the player is within distance and at or behind this object's plane, walking stops and
 * the credits start. From then on the fade is held at 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class FadeSetter : MonoBehaviour
{
	public float distance = 5, multiplier = 1.5f;
	bool active;
	public GameObject battle;
	// Start is called before the first frame update
	void Start()
	{

	}

	private void Update()
	{
		if (!active)
		{
			Vector3 localPos = transform.InverseTransformPoint(GameManager.Instance.firstPersonController.transform.position);
			float dist = Vector3.Distance(transform.position, GameManager.Instance.firstPersonController.transform.position);

			// Example with distance 5 and multiplier 1.5: local z 2 gives 2 / 5 = 0.4, then 0.4 ×
			// 1.5 = 0.6, so the fade is 0.4. A z of 3.33 or more gives 0, and a z of 0 or less
			// gives 1.
			SetFade(Mathf.Clamp01(1 - Mathf.Clamp01(localPos.z / distance) * multiplier));

			if (dist < distance && localPos.z <= 0)
			{
				GameManager.Instance.firstPersonController.CanWalk = false;
				CreditsManager.Instance.Activate();
				active = true;
			}
		}
		else
		{
			SetFade(1);
		}
	}

	void MoveBattle()
	{
		battle.transform.DOLocalMoveZ(-1000, 15);
	}

	void SetFade(float value)
	{
		// Looks up a PostProcessVolume on every call and does nothing if its profile lacks
		// CustomColorFadeFX.
		if (FindObjectOfType<PostProcessVolume>().profile.TryGetSettings<CustomColorFadeFX>(out var setting))
		{
			setting.fade.value = value;
		}
	}
}
