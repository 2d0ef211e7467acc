/*
 * Grows the object while Hit is being called. Once the hold passes secondsNeeded, it reports the
 * yes or no choice to the character and resets the timer and scale.
 */
using UnityEngine;

public class ChoiceDetector : MonoBehaviour
{

    public NarrativeCharacter mCharacter;

    public bool yes = true;
    public float seconds;
    public float secondsNeeded = 1;
    public float maxScale = 2;

    bool touched;

    public void Hit()
    {
        touched = true;
        // The test is strictly greater, so with secondsNeeded 1 a Hit at exactly 1.0 seconds does
        // not fire.
        if (seconds > secondsNeeded)
        {
            mCharacter.OnChoiceTouched(yes);
            seconds = 0;
            touched = false;
            transform.localScale = Vector3.one;
        }
    } 
    void Update()
    {
        if (touched)
        {
            seconds += Time.deltaTime;
        }
        else
        {
            seconds = Mathf.Clamp(seconds - Time.deltaTime, 0, secondsNeeded);
        }
        // Scale runs from 1 up to maxScale as seconds approaches secondsNeeded, and Lerp holds it
        // at maxScale past that point.
        transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * maxScale, seconds / secondsNeeded);
        touched = false;
    }
}
