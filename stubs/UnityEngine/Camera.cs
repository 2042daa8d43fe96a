// Stand-in for UnityEngine's Camera: Camera.main (the active object tagged MainCamera) and an orthographic projection over Screen.width/height.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        [SerializeField] private float m_Aspect;

        private static Camera cachedMain;

        public static Camera main
        {
            get
            {
                Camera c = cachedMain;
                if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                GameObject go = GameObject.FindWithTag("MainCamera");
                return cachedMain = go != null ? go.GetComponent<Camera>() : null;
            }
        }

        // Width over height of the screen unless set.
        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        // Screen pixels (origin bottom-left) to world; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float u = UnitsPerPixel;
            Vector3 local = new Vector3((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float u = UnitsPerPixel;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / u + Screen.width / 2f, local.y / u + Screen.height / 2f, local.z);
        }
    }
}
