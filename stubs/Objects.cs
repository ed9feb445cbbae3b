// Stand-in for the Unity engine's scene: objects, components, transforms and the frame that runs
// the scripts. It draws nothing and simulates no physics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			return Alive(a) ? (object)a == (object)b : !Alive(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		private static bool Alive(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Copies a game object's whole hierarchy into the scene at the given pose.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, the copy keeps the original's name without "(Clone)", and references
			// that its components hold are copied as they are, not remapped to the new hierarchy.
			GameObject copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Scene.roots.Add(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Unity accepts components too and destroys at the end of the frame; here only a
			// GameObject is accepted, and it dies at once.
			GameObject gameObject = (GameObject)obj;
			Scene.roots.Remove(gameObject);
			if (gameObject.transform.parent)
			{
				gameObject.transform.parent.children.Remove(gameObject.transform);
			}
			gameObject.Kill();
		}
	}

	public class GameObject : Object
	{
		public string name;

		public string tag = "Untagged";

		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public GUITexture guiTexture
		{
			get { return GetComponent<GUITexture>(); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public static GameObject Find(string name)
		{
			return Scene.All().Find(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Scene.All().Find(g => g.tag == tag);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.ConvertAll(c => c.Clone(copy));
			copy.transform = (Transform)copy.components[0];
			copy.transform.children = new List<Transform>();
			copy.transform.parent = parent;
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}

		internal void Kill()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			transform.children.ForEach(c => c.gameObject.Kill());
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		internal Component Clone(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	/// <summary>
	/// A pose relative to its parent; children follow their parent. There is no scale.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;

		public Quaternion localRotation = new Quaternion(0f, 0f, 0f, 1f);

		internal List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Unity keeps the world pose and takes the child out of its old parent's list;
				// here the local pose is kept and the old parent's list is left alone.
				parentTransform = value;
				if (value)
				{
					value.children.Add(this);
				}
			}
		}

		public Vector3 position
		{
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double pitch = Math.Atan2(0f - d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			double yaw = Math.Atan2(d.x, d.z);
			rotation = Quaternion.Euler((float)(pitch * 180.0 / Math.PI), (float)(yaw * 180.0 / Math.PI), 0f);
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string name in path.Split('/'))
			{
				found = found ? found.children.Find(c => c.gameObject.name == name) : null;
			}
			return found;
		}
	}

	/// <summary>
	/// The live objects, and the frame that the start runs. Objects that are not in roots (prefabs)
	/// are assets: never found and never run.
	/// </summary>
	public static class Scene
	{
		public static List<GameObject> roots = new List<GameObject>();

		public static List<GameObject> All()
		{
			List<GameObject> all = new List<GameObject>();
			roots.ForEach(r => Collect(r.transform, all));
			return all;
		}

		private static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			t.children.ForEach(c => Collect(c, all));
		}

		/// <summary>
		/// Starts the scripts not yet started, then calls FixedUpdate, Update, LateUpdate and OnGUI
		/// on each script that has them and is still alive.
		/// </summary>
		public static void Frame()
		{
			GUI.drawn.Clear();
			List<Component> scripts = new List<Component>();
			All().ForEach(g => scripts.AddRange(g.components.FindAll(c => c is MonoBehaviour)));
			foreach (Component script in scripts)
			{
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (string name in new string[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
			{
				// Unity calls OnGUI several times a frame, once per event; here each method runs
				// once per frame.
				scripts.ForEach(s => Call(s, name));
			}
		}

		private static void Call(Component script, string name)
		{
			// GetMethod with these arguments finds public methods only, whereas Unity also calls
			// private Start and Update.
			MethodInfo method = script.GetType().GetMethod(name, Type.EmptyTypes);
			if (method != null && script)
			{
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}
