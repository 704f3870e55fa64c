// A plain stand-in for the Unity engine, not Unity itself: box colliders, the camera's rays and the raycast.
using System;

namespace UnityEngine
{
	// A box collider: size is the box in the object's own axes, centred on its position.
	public class Collider : Component
	{
		public Vector3 size;

		// The box around the collider in world axes.
		public Bounds bounds
		{
			get
			{
				Quaternion rotation = transform.rotation;
				Vector3 a = Quaternion.Rotate(rotation, new Vector3(size.x, 0, 0));
				Vector3 b = Quaternion.Rotate(rotation, new Vector3(0, size.y, 0));
				Vector3 c = Quaternion.Rotate(rotation, new Vector3(0, 0, size.z));
				return new Bounds(transform.position, new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z)));
			}
		}
	}

	public struct Bounds
	{
		internal Vector3 center;
		public Vector3 size;

		internal Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		internal Vector3 direction;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Engine.scene)
					if (gameObject.activeSelf && gameObject.tag == "MainCamera")
						return gameObject.GetComponent<Camera>();
				return null;
			}
		}

		// A ray from the camera through a pixel counted from the bottom-left corner; 60 degrees of vertical view.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float scale = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
			Vector3 d = Quaternion.Rotate(transform.rotation, new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1));
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			Ray ray;
			ray.origin = transform.position;
			ray.direction = new Vector3(d.x / length, d.y / length, d.z / length);
			return ray;
		}
	}

	public static class Physics
	{
		// The nearest collider of an active object on the ray, no farther than distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float[] origin = Axes(ray.origin), direction = Axes(ray.direction);
			foreach (GameObject gameObject in Engine.scene)
			{
				if (!gameObject.activeSelf || gameObject.collider == null)
					continue;
				Bounds box = gameObject.collider.bounds;
				float[] center = Axes(box.center), size = Axes(box.size);
				float enter = 0, exit = distance;
				for (int i = 0; i < 3; i++)
				{
					float near = (center[i] - size[i] / 2 - origin[i]) / direction[i];
					float far = (center[i] + size[i] / 2 - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(near, far));
					exit = Math.Min(exit, Math.Max(near, far));
				}
				if (enter <= exit)
				{
					distance = enter;
					hitInfo.transform = gameObject.transform;
					hitInfo.point = new Vector3(origin[0] + direction[0] * enter, origin[1] + direction[1] * enter, origin[2] + direction[2] * enter);
				}
			}
			return hitInfo.transform != null;
		}

		static float[] Axes(Vector3 v)
		{
			return new[] { v.x, v.y, v.z };
		}
	}
}
