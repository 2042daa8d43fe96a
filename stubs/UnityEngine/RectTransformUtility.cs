// Stand-in for UnityEngine's RectTransformUtility: a screen point to a RectTransform's local (x, y), through the camera's orthographic projection.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // With no camera the screen point is taken as the world point (overlay canvas).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f)) : new Vector3(screenPoint.x, screenPoint.y, 0f);
            Vector3 world0 = new Vector3(world.x, world.y, rect.position.z);
            localPoint = rect.InverseTransformPoint(world0);
            return true;
        }
    }
}
