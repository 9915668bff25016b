// A stand-in for Unity's engine: scene objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal int instanceId = ++Engine.lastId;

		public virtual string name { get; set; }

		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !IsNull(o); }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode () { return instanceId; }

		internal Object CloneMembers () { Object o = (Object)MemberwiseClone(); o.instanceId = ++Engine.lastId; return o; }

		public static void Destroy (Object obj) { Destroy(obj, 0); }

		public static void Destroy (Object obj, float t)
		{
			if (!IsNull(obj))
				Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be cloned here; a component fails the cast, whereas Unity
			// clones the component's GameObject and returns the copy's matching component.
			GameObject clone = Engine.Clone((GameObject)original, null);
			Engine.AwakeAll(clone);
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		string myName;

		public Transform transform { get; private set; }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
		/// in its tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name)
		{
			myName = name;
			transform = new Transform();
			transform.go = this;
			Engine.Register(this);
		}

		public override string name
		{
			get { return myName; }
			set { Engine.Unindex(this); myName = value; Engine.Index(this); }
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject Find (string name) { return Engine.Find(name); }

		/// <summary>
		/// A tag that no object carries gives an empty array here; Unity throws for a tag that is
		/// not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && !go.destroyed)
					found.Add(go);
			return found.ToArray();
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (inScene && !Engine.building)
				Engine.Awake(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent (Type type)
		{
			if (type == typeof(Transform))
				return transform;
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }

		public T GetComponent<T> () where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent (Type type) { return go.GetComponent(type); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public static void print (object message) { Debug.Log(message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName);
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, new object[] { value }), methodName);
		}

		public void StopCoroutine (string methodName)
		{
			Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double resumeAt;
		internal int steppedFrame;
	}

	public class Transform : Component, IEnumerable
	{
		Transform myParent;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// A public field here, so its parts can be assigned one at a time (localPosition.x = 1),
		/// which Unity's property rejects at compile time.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return myParent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (myParent != null)
					myParent.children.Remove(this);
				myParent = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return myParent == null ? localPosition : myParent.position + myParent.rotation * localPosition; }
			set { localPosition = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * (value - myParent.position); }
		}

		public Quaternion rotation
		{
			get { return myParent == null ? localRotation : myParent.rotation * localRotation; }
			set { localRotation = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Translate (Vector3 translation) { position += rotation * translation; }

		public void Rotate (Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public void Rotate (float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		// Unity 4's RotateAround(axis, angle): turns about a world axis through the object, the angle in radians.
		public void RotateAround (Vector3 axis, float angle)
		{
			if (axis.magnitude > 1e-5f)
				rotation = Quaternion.AngleAxis(angle * 180 / (float)Math.PI, axis) * rotation;
		}

		public void LookAt (Vector3 worldPosition)
		{
			if ((worldPosition - position).magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part && !c.go.destroyed);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild (string name) { return Find(name); }

		public IEnumerator GetEnumerator () { return children.FindAll(c => !c.go.destroyed).GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent (Type type) { this.type = type; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
