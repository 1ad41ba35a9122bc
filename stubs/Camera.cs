// Stand-in for the engine's Camera (stubs/, see README): an orthographic view mapped onto the fixed screen, no rendering.
namespace UnityEngine;

public class Camera : Behaviour
{
    public Rect rect = new Rect(0f, 0f, 1f, 1f);
    public float orthographicSize = 5f;

    // The first enabled camera tagged "MainCamera" on a live, active object; null if none.
    public static Camera main =>
        (Camera)World.components.Find(c => c is Camera cam && cam.enabled && World.IsLive(cam) && cam.gameObject.tag == "MainCamera");

    // Pixels inside this camera's rect of Screen.width x Screen.height; z is the distance along z.
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Rect px = new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        Vector3 cam = transform.position;
        float x = px.x + (0.5f + (position.x - cam.x) / (2f * orthographicSize * px.width / px.height)) * px.width;
        float y = px.y + (0.5f + (position.y - cam.y) / (2f * orthographicSize)) * px.height;
        return new Vector3(x, y, position.z - cam.z);
    }
}
