/*
 * Drives an on-screen cursor image from a set of hover flags. Other code calls AddOverlap and
 * RemoveOverlap as the pointer enters and leaves things, and Update recolours the image each frame
 * depending on whether any flag is set. Scale and rotation tweens run when a new flag arrives or
 * the last one clears, and their target sizes depend on whether the default sprite or a swapped-in
 * sprite is showing. The lockedSize flag, raised by ResetSprite and the constellation sequence,
 * holds back those hover tweens while a size tween of their own is running.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace GrottoFunctions
{
    public class MouseCursor : MonoBehaviour
    {
        [SerializeField]
        private Color noFlagsColor;
        [SerializeField]
        private Color flagsColor;

        public Image cursorImage;
        public Sprite defaultSprite;
        private bool lockedSize;

        /// <summary>
        /// The first instance to wake keeps this reference; any later one destroys its game object.
        /// </summary>
        public static MouseCursor Instance;

        /// <summary>
        /// Each member is its own bit, so several hovers can be active at once, for example STAR |
        /// SKY = 1 + 16 = 17.
        /// </summary>
        [System.Flags]
        public enum MOUSE_OVERLAPS
        {
            STAR = 1 << 0,
            NPC = 1 << 1,
            FACE = 1 << 2,
            RITUAL = 1 << 3,
            SKY = 1 << 4,
        }

        public MOUSE_OVERLAPS overlaps;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }

            cursorImage = GetComponent<Image>();
        }

        void Update()
        {
            UpdateCursorColor();
        }

        public void AddOverlap(MOUSE_OVERLAPS overlap)
        {
            // HasFlag is true only when every bit of the argument is already set, so re-adding an
            // active flag skips the tween. Adding a different flag while another is set replays
            // the tween toward the same target.
            if (!overlaps.HasFlag(overlap))
            {
                if (cursorImage.sprite == defaultSprite)
                {
                    if (!lockedSize)
                    {
                        cursorImage.transform.DOScale(0.5f, 0.25f);
                        cursorImage.transform.DORotate(new Vector3(0, 0, 180), 0.25f);
                    }
                }
                else
                {
                    if (!lockedSize)
                    {
                        cursorImage.transform.DOScale(3.5f, 0.25f);
                    }
                }
            }

            overlaps |= overlap;
        }

        public void RemoveOverlap(MOUSE_OVERLAPS overlap)
        {
            // Captured before clearing, so a removal on an already empty mask, or one that leaves
            // other bits set, starts no tween.
            bool wasNotZero = overlaps != 0;

            overlaps = overlaps & ~overlap;

            if (overlaps == 0 && wasNotZero)
            {
                if (cursorImage.sprite == defaultSprite)
                {
                    if (!lockedSize)
                    {
                        cursorImage.transform.DOScale(0.3f, 0.25f);
                        cursorImage.transform.DORotate(Vector3.zero, 0.25f);
                    }
                }
                else
                {
                    if (!lockedSize)
                    {
                        cursorImage.transform.DOScale(2.5f, 0.25f);
                    }
                }
            }
        }

        void UpdateCursorColor()
        {
            if ((int)overlaps == 0)
            {
                cursorImage.color = noFlagsColor;
                return;
            }

            cursorImage.color = flagsColor;
        }

        public void ResetSprite()
        {
            cursorImage.sprite = defaultSprite;
            cursorImage.preserveAspect = false;

            lockedSize = true;
            cursorImage.transform.DOScale(0.3f, 0.1f).OnComplete(() => {
                lockedSize = false;
            });
        }

        public void SetCursorSprite(Sprite sprite)
        {
            Debug.Log("CURSOR CHANGED");
            cursorImage.sprite = sprite;
            cursorImage.preserveAspect = true;
            cursorImage.transform.localScale = Vector3.one * 1.3f;
        }

        public void GiveConstellation()
        {
            StartCoroutine(GiveConstellationC());
        }

        /// <summary>
        /// Grows the current scale by 1.2 in 0.05 s, shrinks it to zero in 0.1 s, then ResetSprite
        /// tweens it to 0.3; from a scale of 1.3 that is 1.56, then 0, then 0.3. The chain runs on
        /// tween callbacks, not on this coroutine, which ends after one frame.
        /// </summary>
        IEnumerator GiveConstellationC()
        {
            lockedSize = true;
            cursorImage.transform.DOScale(cursorImage.transform.localScale * 1.2f, 0.05f).OnComplete(() => {
                cursorImage.transform.DOScale(0f, 0.1f).OnComplete(() =>
                {
                    ResetSprite();
                });
            });

            yield return null;
        }
    }
}
