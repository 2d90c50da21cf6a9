// Stand-in for the Unity player loop: runs the life cycle (Awake, OnEnable/OnDisable, Start,
// Update, OnDestroy, found by name), Invoke, coroutines, Destroy at the end of the frame and
// scene loads. RunFrame is the one entry that a host (the example, the tests) drives it by.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs one frame of the given length: Start, Update, due Invokes, coroutines, destroys, then a pending scene load.</summary>
		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds * Time.timeScale;
			Time.realtimeSinceStartup += seconds;

			var behaviours = Live().ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}

			foreach (var b in behaviours.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
			{
				Send(b, "Update");
			}

			foreach (var call in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(call);
				if (call.target)
				{
					Send(call.target, call.method);
				}
			}

			foreach (var coroutine in coroutines.ToList())
			{
				if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(coroutine);
				}
				else if (coroutine.resumeAt <= Time.time && !Step(coroutine))
				{
					coroutines.Remove(coroutine);
				}
			}

			foreach (var o in destroyQueue.ToList())
			{
				DestroyNow(o);
			}

			destroyQueue.Clear();
			SceneManager.LoadPending();
		}

		/// <summary>A fresh start of the player: no objects, calls, time or input, and PlayerPrefs read again from its file.</summary>
		public static void Reset()
		{
			foreach (var root in roots.ToList())
			{
				DestroyNow(root);
			}

			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.held.Clear();
			AudioListener.pause = false;
			PlayerPrefs.Load();
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o))
			{
				return;
			}

			var go = o as GameObject;
			if (go == null)
			{
				o.destroyed = true;
				return;
			}

			if (go.activeInHierarchy)
			{
				go.activeSelf = false;
				Transition(go, true);
			}

			Attach(go.transform, null);
			roots.Remove(go);
			foreach (var component in go.GetComponentsInChildren<Component>())
			{
				if (component is Behaviour b && b.awoken)
				{
					Send(b, "OnDestroy");
				}

				component.destroyed = true;
				component.gameObject.destroyed = true;
			}
		}

		internal static IEnumerable<Behaviour> Live()
		{
			return roots.ToList().SelectMany(r => r.GetComponentsInChildren<Behaviour>())
				.Where(b => b.enabled && b.gameObject.activeInHierarchy);
		}

		internal static void Send(Object target, string method)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (info != null)
				{
					try
					{
						info.Invoke(target, null);
					}
					catch (TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}

					return;
				}
			}
		}

		internal static void Wake(Component component)
		{
			if (component is Behaviour b)
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}

				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					Send(b, "OnEnable");
				}
			}
		}

		/// <summary>Raises Awake/OnEnable or OnDisable through the tree when its active state in the hierarchy changed.</summary>
		internal static void Transition(GameObject go, bool was)
		{
			var now = go.activeInHierarchy;
			if (was == now)
			{
				return;
			}

			foreach (var component in go.components.ToList())
			{
				if (now)
				{
					Wake(component);
				}
				else if (component is Behaviour b && b.awoken && b.enabled)
				{
					Send(b, "OnDisable");
				}
			}

			foreach (var child in go.transform.children.ToList().Where(c => c.gameObject.activeSelf))
			{
				Transition(child.gameObject, was);
			}
		}

		internal static void Attach(Transform child, Transform parent)
		{
			if (child.parent != null)
			{
				child.parent.children.Remove(child);
			}

			roots.Remove(child.gameObject);
			child.parent = parent;
			if (parent != null)
			{
				parent.children.Add(child);
			}
			else
			{
				roots.Add(child.gameObject);
			}
		}

		/// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
		internal static bool Step(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext())
			{
				return false;
			}

			var wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeAt = wait == null ? Time.time : Time.time + wait.seconds;
			return true;
		}

		/// <summary>
		/// Copies the object with its children and components; fields that point inside the original,
		/// and event listeners on its components, point to the copy's counterparts. The copy wakes at once.
		/// </summary>
		internal static T Clone<T>(T original) where T : Object
		{
			var source = original as GameObject ?? ((Component)(object)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)))
					{
						field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
					}
				}
			}

			roots.Add(copy);
			Transition(copy, false);
			return (T)map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name);
			roots.Remove(copy);
			copy.activeSelf = source.activeSelf;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)Activator.CreateInstance(component.GetType());
				clone.owner = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}

			foreach (var child in source.transform.children)
			{
				var childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}

			return copy;
		}

		private static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is UnityEventBase e)
			{
				return e.CloneWith(target => map.TryGetValue(target, out var mapped) ? mapped : target);
			}

			return value != null && map.TryGetValue(value, out var counterpart) ? counterpart : value;
		}
	}
}
