// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject, Sprite): only what the game calls, with Unity's
// life cycle run by Engine. The InChildren forms also search inactive children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] private string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Engine.Clone(original);
		}

		/// <summary>Destroyed at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object o)
		{
			Engine.destroyQueue.Add(o);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.roots.ToList().SelectMany(r => r.GetComponentsInChildren<Component>())
				.Where(c => c.gameObject.activeInHierarchy).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] private readonly Transform ownTransform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.roots.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public void SetActive(bool value)
		{
			var was = activeInHierarchy;
			activeSelf = value;
			Engine.Transition(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType);
			component.owner = this;
			components.Add(component);
			if (activeInHierarchy)
			{
				Engine.Wake(component);
			}

			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// Unlike Unity, whose parameterless form skips inactive objects, this also returns the
		/// components of inactive children.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>()
				.Concat(ownTransform.children.ToList().SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled != value)
				{
					isEnabled = value;
					if (awoken && gameObject.activeInHierarchy)
					{
						Engine.Send(this, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the method by name after the delay in game time, even once the object is inactive.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Unlike Unity, which refuses to start a coroutine on an inactive object, this starts
			// it regardless.
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(coroutine))
			{
				Engine.coroutines.Add(coroutine);
			}

			return coroutine;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent { get; internal set; }
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		/// <summary>
		/// worldPositionStays is ignored, because there is no position to keep.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var was = gameObject.activeInHierarchy;
			Engine.Attach(this, newParent);
			Engine.Transition(gameObject, was);
		}

		/// <summary>
		/// Adds to each Euler angle and wraps it with %, which keeps a negative sum negative (10
		/// plus -30 gives -20). Unity instead composes a rotation and reports angles from 0 to 360.
		/// </summary>
		public void Rotate(float x, float y, float z)
		{
			eulerAngles = new Vector3((eulerAngles.x + x) % 360f, (eulerAngles.y + y) % 360f, (eulerAngles.z + z) % 360f);
		}
	}

	public class ScriptableObject : Object
	{
	}

	/// <summary>No art: a sprite is only its name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
