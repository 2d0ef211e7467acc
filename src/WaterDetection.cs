/*
 * Each frame, casts a ray 3 units down against waterLayer and gives the first-person controller
 * water footstep clips on a hit, or land clips otherwise.
 */
using UnityEngine;

public class WaterDetection : MonoBehaviour
{
    public AudioClip[] landWalk;
    public AudioClip[] waterWalk;
    public LayerMask waterLayer;
	private UnityStandardAssets.Characters.FirstPerson.FirstPersonController _FirstPersonController;
	private UnityStandardAssets.Characters.FirstPerson.FirstPersonController FirstPersonController
	{
		get
		{
			// Caches the component on first access. If none is found, the check repeats on every
			// access because the field stays null.
			if (_FirstPersonController == null)
			{
				_FirstPersonController = GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
			}
			return _FirstPersonController;
		}
	}

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        if(Physics.Raycast(transform.position, Vector3.down, out hit, 3, waterLayer))
        {
            FirstPersonController.m_FootstepSounds = waterWalk;
		}
        else
        {
			FirstPersonController.m_FootstepSounds = landWalk;
		}   
    }
}
