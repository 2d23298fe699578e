// Stand-in for the Unity engine (not Unity's code): the camera's projection maths and the screen's size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;
        /// <summary>
        /// Applies at once here; Unity switches the resolution only after the current frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        float Aspect => (float)Screen.width / Screen.height;
        // Half the view's height at distance 1 (perspective) or in world units (orthographic).
        float HalfHeight => orthographic ? orthographicSize : System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight * (orthographic ? 1 : l.z);
            return new Vector3(0.5f + l.x / (2 * h * Aspect), 0.5f + l.y / (2 * h), l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 v = ScreenToViewportPoint(p);
            var off = new Vector3((v.x - 0.5f) * 2 * HalfHeight * Aspect, (v.y - 0.5f) * 2 * HalfHeight, orthographic ? 0 : 1);
            Quaternion r = transform.rotation;
            // The perspective ray starts at the camera here; Unity's starts on the near plane.
            return orthographic ? new Ray(transform.position + r * off, r * Vector3.forward) : new Ray(transform.position, r * off);
        }
    }
}
