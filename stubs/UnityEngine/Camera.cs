// Stand-in for UnityEngine.Camera (engine component). Nothing is drawn; it holds its values and
// converts screen points as an orthographic camera of Screen.width x Screen.height pixels would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float m_OrthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera", else the first enabled active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in new List<GameObject>(EngineHost.AllObjects))
                {
                    if (go == null || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam == null || !cam.enabled) continue;
                    if (go.tag == "MainCamera") return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        /// <summary>z of the screen point is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3(
                (position.x / Screen.width - 0.5f) * 2f * m_OrthographicSize * aspect,
                (position.y / Screen.height - 0.5f) * 2f * m_OrthographicSize,
                position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / (2f * m_OrthographicSize * aspect) + 0.5f) * Screen.width,
                (local.y / (2f * m_OrthographicSize) + 0.5f) * Screen.height,
                local.z);
        }
    }
}
