// Stand-in for Unity's UnityEngine.Camera (engine rendering): the main camera, its perspective
// (field of view, aspect) and the rays it casts through viewport and screen points.
namespace UnityEngine
{
    [System.Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] float m_Aspect = -1f;   // below zero: follows the screen
        [SerializeField] DepthTextureMode m_DepthTextureMode;

        // The first enabled camera of an active object tagged MainCamera, else the first active one.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (!c.isActiveAndEnabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public float depth { get; set; }
        public float aspect { get { return m_Aspect >= 0f ? m_Aspect : (float)pixelWidth / pixelHeight; } }
        public DepthTextureMode depthTextureMode { get { return m_DepthTextureMode; } set { m_DepthTextureMode = value; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // Viewport (0,0) is the bottom left of the view, (1,1) the top right.
        public Ray ViewportPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((pos.x * 2f - 1f) * tan * aspect, (pos.y * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return ViewportPointToRay(new Vector3(pos.x / pixelWidth, pos.y / pixelHeight, pos.z));
        }
    }
}
