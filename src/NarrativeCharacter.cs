/*
 * Puts a narrative character on screen and runs its side of a conversation: it swaps in a model
 * prefab and fades its materials, types dialogue into a TextMeshPro label with voice blips, slides
 * the yes/no choice detectors, and routes each click through NarrativeManager, GameManager and
 * StarsManager. OnConversationInput is the entry point. Based on typingText,
 * GameManager.conversationMode, eventStarted and whether a star combo is equipped, it either
 * finishes the typed sentence or starts, continues or ends a conversation. BeginConversationMode
 * and EndConversationMode toggle that shared conversationMode flag, along with walking and head
 * bob.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;
using TMPro;

public class NarrativeCharacter : MonoBehaviour {
	/// <summary>
	/// This counts characters, not words: a voice blip plays when the character index is a multiple
	/// of this value, so 5 gives blips at 0, 5, 10. A value of zero makes the modulo throw
	/// DivideByZeroException.
	/// </summary>
	public int wordsBetweenSound = 5;
	public EVENT_CHARACTERS character;
	public Transform graphicsPivot;
	public TextMeshProUGUI conversationText;
	public Coroutine typeSentenceCoroutine;
	private bool typingText = false;
	public float typeSpeed;


	public Material characterMaterial;
	public Material[] characterMaterials;
	public Transform characterTransform;
	
	public AnimationCurve fadeInCurve;

	public Vector3 yesFirstPosition;
	public Vector3 yesSecondPosition;

	public Vector3 noFirstPosition;
	public Vector3 noSecondPosition;

	public ChoiceDetector cdNo;
	public ChoiceDetector cdYes;

	/// <summary>
	/// Per-side touch counters: the first touch slides a detector to its second position, and a
	/// count above 1 confirms that side.
	/// </summary>
	public int noState = 0;
	public int yesState = 0;

	private bool choiceSolved = false;
	private bool goodbye = false;
	private bool requireStars = false;
	private bool eventStarted = false;

	public AudioSource narrativeAudioSource;
	public AudioClip voiceClip;

	void Start() {
		conversationText.enabled = false;
		ShowChoices(false);
	}

	public void InitGraphics(EVENT_CHARACTERS chara, GameObject prefab) {
		character = chara;

		// DestroyImmediate removes the old model before the new one is instantiated. A deferred
		// Destroy would leave it in place for this frame, and the lookups below could find its
		// renderer instead.
		if (graphicsPivot.childCount > 0) {
			DestroyImmediate (graphicsPivot.GetChild (0).gameObject);
		}

		Instantiate(prefab,graphicsPivot);
		characterMaterial = graphicsPivot.GetComponentInChildren<MeshRenderer> ().sharedMaterial;
		characterMaterials = graphicsPivot.GetComponentInChildren<MeshRenderer> ().sharedMaterials;

		// GetComponentsInChildren includes graphicsPivot itself at index 0, so index 1 is the root
		// of the model just instantiated.
		characterTransform = graphicsPivot.GetComponentsInChildren<Transform>()[1];

		StartCoroutine(LerpTintColor(3.0f));
	}

	public void FinishGraphics() {
		StartCoroutine(LerpTintColorBlack(3.0f));
	}


	/// <summary>
	/// Fades every shared material from black to white, which also affects every renderer using
	/// those material assets. fadeInCurve maps the elapsed fraction to the blend; for example, 1.5
	/// of 3 seconds evaluates the curve at 0.5.
	/// </summary>
	public IEnumerator LerpTintColor(float seconds) {
		float counter = 0f;
		Color currentColor = Color.black;

		characterMaterial.SetColor ("_Color", currentColor);

		while (counter < seconds) {
			foreach (Material mat in characterMaterials) {
				currentColor = Color.Lerp (Color.black, Color.white, fadeInCurve.Evaluate (counter / seconds));

				mat.SetColor("_Color", currentColor);
				characterMaterial.SetColor ("_Color", currentColor);

			}

			counter += Time.deltaTime;

			yield return null;
			}
		}

	public IEnumerator LerpTintColorBlack(float seconds) {
		float counter = 0f;
		Color currentColor = Color.white;

		characterMaterial.SetColor ("_Color", currentColor);

		while (counter < seconds) {
			foreach (Material mat in characterMaterials) {
				currentColor = Color.Lerp (Color.white, Color.black, fadeInCurve.Evaluate (counter / seconds));

				mat.SetColor("_Color", currentColor);
			}

			counter += Time.deltaTime;

			yield return null;
		}

		if (graphicsPivot.childCount > 0) {
			Destroy (graphicsPivot.GetChild (0).gameObject);
		}
	}





	public IEnumerator LerpAlphaColor(float seconds) {
		float counter = 0f;
		Color newColor = Color.white;

		newColor.a = 0;
		characterMaterial.SetColor("_Color",newColor);

		while (counter < seconds) {
			newColor = Color.Lerp(newColor,Color.white,fadeInCurve.Evaluate(counter / seconds));
			characterMaterial.SetColor("_Color",newColor);
			yield return null;
			counter += Time.deltaTime;
		}

	}

	/// <summary>
	/// Slides t linearly to localPos. Its Collider is off during the move so a detector can't
	/// register touches mid-slide. t must carry a Collider, or GetComponent returns null and the
	/// call throws.
	/// </summary>
	private IEnumerator MoveLocalPosition(Transform t, Vector3 localPos, float seconds) {
		float counter = 0f;

		t.GetComponent<Collider> ().enabled = false;

		Vector3 origin = t.localPosition;
		while (counter < seconds) {
			t.localPosition = Vector3.Lerp(origin,localPos,counter / seconds);
			yield return null;
			counter += Time.deltaTime;

		}

		t.GetComponent<Collider> ().enabled = true;
	}

	/// <summary>
	/// Typewriter effect using TextMeshPro's &lt;alpha=#00&gt; tag, which draws everything after it
	/// transparent. Moving the tag right one character per step reveals the text while the layout
	/// stays fixed. Color and voice clip come from the ActorVoice in the current model, so
	/// InitGraphics must have run first.
	/// </summary>
	IEnumerator TypeSentence(string sentence) {
		string alphaString = "<alpha=#00>";

		conversationText.text = sentence;
		conversationText.text += " ";

		typingText = true;
		SetTalkAnimation (true);

		conversationText.color = graphicsPivot.GetComponentInChildren<ActorVoice> ().textColor;
		voiceClip = graphicsPivot.GetComponentInChildren<ActorVoice> ().voiceClip;
		// With "Hi you" (length 6), i runs 0 to 4; at i = 3 the text is "Hi <alpha=#00>you " and
		// only "Hi " shows. The old tag is stripped before each insert so only one exists, and the
		// Replace after the loop reveals the rest.
		for(int i = 0; i < sentence.Length - 1; i++) {			
			conversationText.text = conversationText.text.Replace (alphaString, "");
			conversationText.text = conversationText.text.Insert (i, alphaString);

			if (i % wordsBetweenSound == 0) { 
				narrativeAudioSource.pitch = UnityEngine.Random.Range (0.4f, 0.8f);
				narrativeAudioSource.PlayOneShot (voiceClip);
			}
			yield return new WaitForSeconds(typeSpeed);
		}

		conversationText.text = conversationText.text.Replace (alphaString, "");
		typingText = false;
		SetTalkAnimation (false);
		yield return null;
	}

	/// <summary>
	/// Cuts typing short: stops the coroutine and strips the alpha tag so the full sentence shows
	/// at once.
	/// </summary>
	public void FillSentence() {
		StopCoroutine (typeSentenceCoroutine);
		typingText = false;
		string alphaString = "<alpha=#00>";

		conversationText.text = conversationText.text.Replace (alphaString, "");
		SetTalkAnimation (false);
	}

	public void ShowChoices(bool show) {
		
		if (show) {
			cdYes.transform.localPosition = yesFirstPosition;
			cdNo.transform.localPosition = noFirstPosition;
		}

		cdYes.gameObject.SetActive (show);
		cdNo.gameObject.SetActive (show);
	}

	/// <summary>
	/// Touching a side once slides it out over 0.5 s; touching it again calls OnChoice. Touching
	/// the other side slides an already-touched detector back over 0.2 s but keeps its count. So
	/// after yes, no, yes the counts are 2 and 1, and that third touch confirms yes.
	/// </summary>
	public void OnChoiceTouched(bool yes) {
		if (yes) {
			yesState++;
			if (yesState > 1)
				OnChoice (true);
			else
				StartCoroutine (MoveLocalPosition (cdYes.transform, yesSecondPosition, 0.5f));
			
			if (noState > 0)
				StartCoroutine (MoveLocalPosition (cdNo.transform, noFirstPosition, 0.2f));
		} else {
			noState++;
			if (noState > 1)
				OnChoice (false);
			else
				StartCoroutine (MoveLocalPosition (cdNo.transform, noSecondPosition, 0.5f));
			
			if (yesState > 0)
				StartCoroutine (MoveLocalPosition (cdYes.transform, yesFirstPosition, 0.2f));
		}
	}


	void OnChoice(bool yes)
	{
	}

	public void OnConversationInput() {

		if (typingText) {
			FillSentence ();
		} else {
			Debug.Log ("ON CONVERSATION INPUT");
			if (GameManager.Instance.conversationMode) {
				if (eventStarted) {
					if (StarsManager.Instance.isComboEquiped) {
						// Answer lines come from the entry for the equipped combo. When they run
						// out, the turn ends, the stars are cleared, the character stops waiting
						// and eventStarted resets for the next event.
						if (NarrativeManager.Instance.AnswerRemaining ()) {
							typeSentenceCoroutine = StartCoroutine (TypeSentence (NarrativeManager.Instance.NextAnswerInEvent ()));
						} else {
							

							EndConversationMode ();

							requireStars = false;

							//Terminar aqui el turno y borrar estrellas de constelacion
							GameManager.Instance.DoEndTurnPhase ();

	
							PlayerView.Instance.CanDrawStars = true;

							NarrativeManager.Instance.CharacterWaiting = false;

							FindObjectOfType<StarCollider>().Activate(true);

							StarsManager.Instance.CleanSky ();
							StarsManager.Instance.ShowEquipedCombo (false, null);

							GrottoFunctions.MouseCursor.Instance.ResetSprite ();

							//Convertir en false el eventStarted.
							eventStarted = false;


						}
					}
					else {
						if (NarrativeManager.Instance.TextRemaining ()) {
							typeSentenceCoroutine = StartCoroutine (TypeSentence (NarrativeManager.Instance.NextTextInEvent ()));

							requireStars = true;
							GameManager.Instance.starsLooked = false;

						}
						else {
							// A non-final event that is out of text closes the conversation but
							// leaves the character waiting. The sky is cleared and god rays are
							// shown so the player can draw a constellation and return.
							if (!NarrativeManager.Instance.currentEvent.isFinal) {
								
								EndConversationMode ();

								PlayerView.Instance.CanDrawStars = true;

								NarrativeManager.Instance.CharacterWaiting = true;

								StarsManager.Instance.CleanSky ();
								FindObjectOfType<StarCollider>().Activate(true);

								MonoSingleton<GodRaysController>.Instance.ShowRays();

								if (!GameManager.Instance.canLookStars)
									GameManager.Instance.canLookStars = true;

							} else {
								if (NarrativeManager.Instance.currentEvent.isFinal) {
									EndConversationMode ();

									//Terminar aqui el turno y borrar estrellas de constelacion

									requireStars = false;
									GameManager.Instance.DoEndTurnPhase ();

									PlayerView.Instance.CanDrawStars = true;

									NarrativeManager.Instance.CharacterWaiting = false;

									FindObjectOfType<StarCollider>().Activate(true);

									StarsManager.Instance.CleanSky ();
									StarsManager.Instance.ShowEquipedCombo (false, null);

								}
							}
						}
					}
				}
			} else {

				if (!eventStarted) {
					
					BeginConversationMode(NarrativeManager.Instance.currentEvent.text[0]);
					eventStarted = true;

					GameManager.Instance.firstPersonController.LookAtConversation ();

					if (TutorialManager.Instance.TalkNPCBool) {
						TutorialManager.Instance.ShowTutorialMessage (false, "");
					}
				} else {
					// GetTextFromInterpretation also adds the answer's bonus and unlocked events,
					// so each pass through this branch applies them again.
					if (eventStarted && StarsManager.Instance.isComboEquiped) {

							BeginConversationMode(NarrativeManager.Instance.GetTextFromInterpretation());

							GrottoFunctions.MouseCursor.Instance.GiveConstellation ();
							GameManager.Instance.firstPersonController.LookAtConversation ();
							choiceSolved = true;
							goodbye = true;

						if (!TutorialManager.Instance.AnswerBool) {
							TutorialManager.Instance.AnswerBool = true;
							TutorialManager.Instance.ShowTutorialMessage (false, "");
						}

					} else if (eventStarted && !StarsManager.Instance.isComboEquiped) {
						
						BeginConversationMode(NarrativeManager.Instance.GetQuestionReminder());
						GameManager.Instance.firstPersonController.LookAtConversation ();

					}
				}
			}
		}
	}

	public void OnFaceConversationInput() {
	}

	public void BeginConversationMode(string sentence)
	{
		GameManager.Instance.conversationMode = true;

		FindObjectOfType<FirstPersonController>().CanWalk = false;
		NarrativeManager.Instance.canvasText.LookAtPlayer ();

		typeSentenceCoroutine = StartCoroutine(TypeSentence(sentence));

		conversationText.enabled = true;

		choiceSolved = false;
		goodbye = false;

		GameManager.Instance.firstPersonController.SetHeadBobActive (false);
	}

	public void BeginAnswerMode()
	{
		GameManager.Instance.conversationMode = true;

		FindObjectOfType<FirstPersonController>().CanWalk = false;

		conversationText.enabled = true;

		choiceSolved = false;
		goodbye = false;

		SetTalkAnimation (true);
	}

	public void EndConversationMode()
	{
		GameManager.Instance.conversationMode = false;

		FindObjectOfType<FirstPersonController>().CanWalk = true;

		conversationText.enabled = false;

		GameManager.Instance.firstPersonController.RestoreMouseControl ();
		GameManager.Instance.firstPersonController.SetHeadBobActive (true);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.TransformPoint(noFirstPosition), 0.5f);

		Gizmos.DrawLine (transform.TransformPoint (noFirstPosition), transform.TransformPoint (noSecondPosition));

		Gizmos.DrawWireSphere(transform.TransformPoint(noSecondPosition), 0.25f);

		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.TransformPoint(yesFirstPosition), 0.5f);

		Gizmos.DrawLine (transform.TransformPoint (yesFirstPosition), transform.TransformPoint (yesSecondPosition));

		Gizmos.DrawWireSphere(transform.TransformPoint(yesSecondPosition), 0.25f);
	}

	/// <summary>
	/// Drives TalkBool on the first Animator found under this object, a search that includes the
	/// instantiated model.
	/// </summary>
	private void SetTalkAnimation(bool yes) {
		GetComponentInChildren<Animator> ().SetBool ("TalkBool", yes);
	}
}
