// Stand-in for Unity Standard Assets' FirstPersonController (UnityStandardAssets.Characters.FirstPerson),
// as the game's modified copy is called: mouse look through MouseLook and walking from the Rewired
// movement axes at m_WalkSpeed along the body's facing; the other switches are plain state.
using Rewired;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        [SerializeField] float m_WalkSpeed = 5f;
        [SerializeField] MouseLook m_MouseLook = new MouseLook();
        [SerializeField] bool m_UseHeadBob = true;
        public AudioClip[] m_FootstepSounds = new AudioClip[0];

        public bool CanWalk = true;
        public bool CanRotateView = true;
        public bool canRun = true;
        // World-space velocity of the last walking step (units per second).
        public Vector3 MoveDir;

        Camera m_Camera;
        bool m_LookingAtConversation;

        void Start()
        {
            m_Camera = GetComponentInChildren<Camera>(true);
        }

        void Update()
        {
            if (CanRotateView && !m_LookingAtConversation)
                m_MouseLook.LookRotation(transform, m_Camera != null ? m_Camera.transform : null);

            if (CanWalk)
            {
                Player player = ReInput.players.GetPlayer("Player");
                Vector2 input = new Vector2(player.GetAxis("Horizontal movement"), player.GetAxis("Vertical movement"));
                if (input.sqrMagnitude > 1f) input.Normalize();

                Vector3 forward = transform.forward;
                forward.y = 0f;
                forward.Normalize();
                Vector3 right = new Vector3(forward.z, 0f, -forward.x);
                MoveDir = (forward * input.y + right * input.x) * m_WalkSpeed;
                transform.position += MoveDir * Time.deltaTime;
            }
            else
            {
                MoveDir = Vector3.zero;
            }
        }

        public void OverrideTransform(Transform target)
        {
            transform.position = target.position;
            transform.rotation = Quaternion.Euler(0f, target.eulerAngles.y, 0f);
            MoveDir = Vector3.zero;
        }

        // The view is held on the conversation: mouse look pauses until RestoreMouseControl.
        public void LookAtConversation() { m_LookingAtConversation = true; }

        public void RestoreMouseControl() { m_LookingAtConversation = false; }

        public void SetHeadBobActive(bool active) { m_UseHeadBob = active; }
    }
}
