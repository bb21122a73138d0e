// Stand-in for UnityEngine.Camera: an orthographic camera mapping screen points to the world and
// back (rotation is not taken into account).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Objects())
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.isActiveAndEnabled && go.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        float HalfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        /// <summary>
        /// Always maps orthographically, whatever orthographic says, while Unity projects through a
        /// perspective frustum when orthographic is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x / Screen.width * 2 - 1) * HalfWidth,
                p.y + (screen.y / Screen.height * 2 - 1) * orthographicSize, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            return new Vector3(((world.x - p.x) / HalfWidth + 1) / 2 * Screen.width,
                ((world.y - p.y) / orthographicSize + 1) / 2 * Screen.height, world.z - p.z);
        }
    }
}
