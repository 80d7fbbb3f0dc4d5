// Part of the plain stand-in for the Unity engine: Camera, orthographic, looking along +z; maps pixels (origin at
// the bottom-left) to world x,y through its position and orthographicSize.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        /// <summary>Half the visible height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The enabled camera on an active scene object tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.tag != "MainCamera") continue;
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        /// <summary>Old API name of main.</summary>
        public static Camera mainCamera { get { return main; } }

        private float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 eye = transform.position;
            float x = eye.x + (position.x / Screen.width * 2f - 1f) * HalfWidth;
            float y = eye.y + (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Ray(new Vector3(x, y, eye.z));
        }

        /// <summary>Pixels from the bottom-left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float x = ((position.x - eye.x) / HalfWidth + 1f) / 2f * Screen.width;
            float y = ((position.y - eye.y) / orthographicSize + 1f) / 2f * Screen.height;
            return new Vector3(x, y, position.z - eye.z);
        }
    }
}
