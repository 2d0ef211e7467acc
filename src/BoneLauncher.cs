/*
 * Throws a ring of bones and, when GameManager asks for one, stages a timed prophecy over the
 * throw. Start hides the bones on a ring, and DoUpdate launches them on an Enter press. DoUpdate
 * is not a Unity message, so it runs only when another script calls it. A throw either just
 * rethrows or runs ProphecySequence, which fades to black, shows a prophecy, waits for a second
 * Enter, then restores the scene and reports back to GameManager. The visual changes are DOTween
 * tweens on material properties, and prophecyInCourse blocks a new throw while a sequence runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

public class BoneLauncher : MonoBehaviour
{
	/// <summary>
	/// Outline tint tweened onto every bone during the black fade; BonesBlackOutline tweens it back
	/// to black.
	/// </summary>
	public Color greenOutline;
	public GameObject[] bones;
	public MeshRenderer blackFade;
	public MeshRenderer icon;
	public MeshRenderer textFilter;
	public MeshRenderer rock;
	public Color lightOnColor, lightOffColor;
	/// <summary>
	/// radius is the ring distance used by PlaceBones; minForce and maxForce bound the random
	/// impulse each bone gets in LaunchBones.
	/// </summary>
	public float maxForce = 5f, minForce = 2f, radius = 3f;
	public TextMeshPro predictionText;
	public LightIntensityModifier lightController;

	/// <summary>
	/// DoUpdate reacts only while active is true and prophecyInCourse is false; the sequence holds
	/// prophecyInCourse for its whole run.
	/// </summary>
	public bool active;
	public bool prophecyInCourse;

	[Header("Audio")]
	public AudioSource audioSource;
	public AudioClip bonesOnTable;
	public AudioClip bonesThrow;
	public AudioClip profhecy;
	public AudioClip fadeSound;
	public AudioClip prophecyOut;

	[Header("Mixers and Snapshots")]
	public UnityEngine.Audio.AudioMixer mixer;
	public UnityEngine.Audio.AudioMixerSnapshot[] snapshots;

	/// <summary>
	/// Index into prophecies.prophecies, advanced once at the end of each prophecy sequence.
	/// </summary>
	public int prophecyIndex;
	/// <summary>
	/// The list ProphecySequence reads; SetProphecyListLanguage points it at the English or Spanish
	/// list.
	/// </summary>
	public ProphecyList prophecies;
	public ProphecyList prophecies_EN;
	public ProphecyList prophecies_ES;

	public ZoomCameraManager zoomCamera;


	public static BoneLauncher Instance { get; private set; }
	private void Awake()
	{
		// If there is an instance, and it's not me, delete myself.
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			// Removes only this component, not its GameObject, so the first instance stays the
			// singleton.
			Destroy(this);
			Debug.LogWarning("Instance duplicity of Bone launcher", this.gameObject);
		}
	}

	/// <summary>
	/// Spaces the bones evenly on a circle in the local XY plane, then makes them kinematic and
	/// invisible until launch. For example, with 4 bones the angles are 0, 90, 180 and 270, so bone
	/// 1 sits at local (0, 1, 0) times radius.
	/// </summary>
	public void PlaceBones()
	{
		for (int i = 0; i < bones.Length; i++)
		{
			float angle = (360f / bones.Length) * i;
			float x = Mathf.Cos(angle * Mathf.Deg2Rad);
			float y = Mathf.Sin(angle * Mathf.Deg2Rad);
			Vector3 dir = new Vector3(x, y, 0);
			// TransformDirection rotates the offset without scaling it, so the ring follows the
			// launcher's rotation while radius stays in world units.
			dir = transform.TransformDirection(dir);
			bones[i].transform.position = transform.position + dir * radius;
			bones[i].transform.rotation = Random.rotation;
			bones[i].GetComponent<Rigidbody>().isKinematic = true;
			bones[i].GetComponent<MeshRenderer>().enabled = false;
		}
	}
	/// <summary>
	/// Each bone's direction is local forward plus a random XY offset, normalized in world space.
	/// It is then averaged halfway with the direction toward a point one unit in front of the
	/// launcher, which pulls the throws toward the centre. The blend is not renormalized, so the
	/// impulse gets weaker when the two directions disagree.
	/// </summary>
	public void LaunchBones()
	{
		for (int i = 0; i < bones.Length; i++)
		{
			Vector3 dir = Vector3.forward;
			dir += (Vector3)Random.insideUnitCircle;
			dir = transform.TransformDirection(dir);

			dir.Normalize();

			Vector3 centerDir = transform.forward + transform.position - bones[i].transform.position;
			dir = Vector3.Lerp(dir, centerDir.normalized, 0.5f);

			bones[i].GetComponent<Rigidbody>().isKinematic = false;
			bones[i].GetComponent<Rigidbody>().AddForce(dir * Random.Range(minForce, maxForce), ForceMode.Impulse);
			bones[i].GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * 10;
			bones[i].GetComponent<MeshRenderer>().enabled = true;
		}
		audioSource.PlayOneShot(bonesThrow, 0.5f);

		// The landing sound is delayed 0.5 s. The random pitch it sets stays on audioSource and
		// also affects the prophecy sounds played later.
		Invoke(nameof(PlayBonesSound), 0.5f);
	}

	private void PlayBonesSound()
	{
		audioSource.pitch = Random.Range(0.75f, 1);
		audioSource.PlayOneShot(bonesOnTable, 0.5f);
	}

	public void StartBlackFade(float value)
	{
		blackFade.material.DOFloat(value, "_Opacity", 2);
	}
	public void BonesGreenOutline()
	{
		for (int i = 0; i < bones.Length; i++)
		{
			bones[i].GetComponent<MeshRenderer>().material.DOColor(greenOutline, "_OutlineTint", 2);
		}
	}
	public void BonesBlackOutline()
	{
		for (int i = 0; i < bones.Length; i++)
		{
			bones[i].GetComponent<MeshRenderer>().material.DOColor(Color.black, "_OutlineTint", 2);
		}
	}

	public void SetIconOpacity(float value)
	{
		icon.material.DOFloat(value, "_Opacity", 2);
	}

	/// <summary>
	/// A duration of 0 sets _XTime at once instead of tweening. ProphecySequence uses this to snap
	/// the value to 1 before tweening it to 0.
	/// </summary>
	public void SetTextFilterTime(float value, float duration = 5)
	{
		if (duration == 0)
		{
			textFilter.material.SetFloat("_XTime", value);
		}
		else
		{
			textFilter.material.DOFloat(value, "_XTime", duration);
		}
	}

	public void SetTextOpacity(float value, float time = 2)
	{
		var col = predictionText.color;
		col.a = value;
		predictionText.DOColor(col, time);
	}

	public void SetText(string text)
	{
		predictionText.text = text;
	}

	void Start()
	{
		PlaceBones();
	}

	public void DoUpdate()
	{
		if (!prophecyInCourse && active && Input.GetButtonDown("Enter") && !GameManager.Instance.gamePaused)
		{
			if (GameManager.Instance.needProphecy)
			{
				StartCoroutine(ProphecySequence());
			}
			else
			{
				Reset();
				LaunchBones();
			}
		}
	}

	/// <summary>
	/// Timeline: at 0 s, reset and throw. At 2 s, switch to snapshot 1, fade to black and pick the
	/// text. At 4 s, reveal the text. From 6 s, wait for Enter. Then filter the text out, and 2 s
	/// later return to snapshot 0 and dim the scene. After 1 more second, restore and clear the
	/// flags. The snapshots array needs at least two entries.
	/// </summary>
	IEnumerator ProphecySequence()
	{
		prophecyInCourse = true;

		Reset();

		LaunchBones();
		SetTextOpacity(0, 2);

		yield return new WaitForSeconds(2);

		snapshots[1].TransitionTo(0);

		ToBlackSequence();
		audioSource.PlayOneShot(fadeSound);



		// Once the final event has triggered, lastProphecy replaces the indexed entry.
		if (!GameManager.Instance.finalEventTriggered)
		{
			predictionText.text = prophecies.prophecies[prophecyIndex];
		}
		else
		{
			predictionText.text = prophecies.lastProphecy;
		}

		yield return new WaitForSeconds(2);

		SetTextFilterTime(1, 0);
		SetTextFilterTime(0, 3);
		SetTextOpacity(1, 2);
		audioSource.PlayOneShot(profhecy);

		bool click = false;

		// Enter presses during this 2 s reveal are ignored; only a later press closes the
		// prophecy.
		yield return new WaitForSeconds(2);

		while (!click)
		{
			if (Input.GetButtonDown("Enter"))
			{
				click = true;
			}
			// Yielding one frame lets GetButtonDown see a new frame on each check.
			yield return null;
		}

		SetTextFilterTime(1, 3);
		audioSource.PlayOneShot(prophecyOut);

		yield return new WaitForSeconds(2);

		snapshots[0].TransitionTo(0.5f);

		TurnLightIntensity(.2f);
		ChangeRockColor(false);
		SetTextOpacity(0, 0);

		yield return new WaitForSeconds(1);
		zoomCamera.forceBack = true;
		// The end-of-rest callback runs while needProphecy is still true and prophecyInCourse is
		// still set.
		GameManager.Instance.DoEndRestPhaseCallback();
		SetTextFilterTime(0, 0);
		ToRegularSequence();
		prophecyInCourse = false;
		GameManager.Instance.needProphecy = false;

		// Advances even when lastProphecy was shown.
		prophecyIndex++;

		yield return null;
	}

	void ToBlackSequence()
	{
		StartBlackFade(1);
		SetIconOpacity(1);
		BonesGreenOutline();
	}

	void ToRegularSequence()
	{
		StartBlackFade(0);
		SetIconOpacity(0);
		BonesBlackOutline();
	}

	/// <summary>
	/// Unlike ToRegularSequence, this also hides the text and puts the bones back on the ring
	/// before a throw.
	/// </summary>
	void Reset()
	{
		StartBlackFade(0);
		SetIconOpacity(0);
		SetTextOpacity(0, 2);
		BonesBlackOutline();
		PlaceBones();
	}

	public void TurnLightIntensity(float value)
	{
		lightController.TurnOnLight(value);
	}

	public void ChangeRockColor(bool lightOn)
	{
		if (lightOn)
		{
			rock.material.SetColor("_DifusseColor", lightOnColor);
		}
		else
		{
			rock.material.SetColor("_DifusseColor", lightOffColor);
		}
	}

	/// <summary>
	/// Any language other than ES or EN leaves the current list in place.
	/// </summary>
	public void SetProphecyListLanguage()
	{
		var lg = LanguageManager.Instance.language;

		switch (lg)
		{
			case LANGUAGES.ES:
				prophecies = prophecies_ES;
				break;
			case LANGUAGES.EN:
				prophecies = prophecies_EN;
				break;
			default:
				break;
		}

	}
}
