// Stands in for UnityEngine's Screen, Camera and Gizmos.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	// An orthographic view of the screen, one world unit a pixel, centred on the camera.
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get {
				foreach(GameObject go in Engine.Objects) {
					if(!go.ActiveInHierarchy || go.tag != "MainCamera") continue;
					Camera camera = go.GetComponent<Camera>();
					if(camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + position.x - Screen.width / 2f, c.y + position.y - Screen.height / 2f, c.z + position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / Screen.width + 0.5f, (position.y - c.y) / Screen.height + 0.5f, position.z - c.z);
		}
	}

	// Gizmos are drawn only in the editor; here nothing is drawn.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
