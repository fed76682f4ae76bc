// Stand-in for Unity's object model (UnityEngine): objects, game objects, components and the
// transform hierarchy, with Instantiate and Destroy as Unity documents them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>
	/// Attach never reads this attribute, so the type given is ignored in this stub; in Unity,
	/// adding a component marked with it also adds the required component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Unlike Unity's Object, this one overrides neither == nor the bool conversion, so a destroyed
	/// object does not compare equal to null here and only the internal destroyed flag marks it.
	/// </summary>
	public class Object
	{
		public string name;
		[NonSerialized] internal bool destroyed;

		/// <summary>Clones the whole tree of the original's game object into the running scene, with
		/// the references inside the tree pointed at the clones, and wakes it.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, clones);
			foreach (KeyValuePair<Object, Object> pair in clones)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, clones);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			Engine.Wake(root);
			return clones[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> clones)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			clones[source] = copy;
			clones[source.transform] = copy.transform;
			copy.transform.Attach(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
				if (!(c is Transform)) clones[c] = copy.Attach(c.GetType());
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, clones);
			return copy;
		}

		/// <summary>Copies what Unity serializes: public and [SerializeField] fields of scripts, the
		/// state of engine components.</summary>
		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> clones)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Namespace == "UnityEngine"))
						f.SetValue(copy, Remap(f.GetValue(source), clones));
		}

		static object Remap(object value, Dictionary<Object, Object> clones)
		{
			Object clone;
			if (value is Object && clones.TryGetValue((Object)value, out clone)) return clone;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), clones), i);
			return copy;
		}

		/// <summary>The live components of that type on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.Active<T>().ToArray();
		}

		/// <summary>Removes a game object with its children, or one component, at the end of the
		/// frame, or t scaled seconds later.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		[NonSerialized] internal List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; internal set; }
		[NonSerialized] internal bool isPrefab;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)Attach(typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating only clears the flag in this stub, whereas Unity also calls OnDisable on
		/// the enabled scripts of the object and its active children.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.Wake(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		/// <summary>Depth first, on active objects only.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Attach(typeof(T));
			if (!Engine.loading) Engine.Wake(this);
			return c;
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		[NonSerialized] internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

		/// <summary>Runs the routine to its first yield now, then on in the engine's loop.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}

		internal void RunCoroutines()
		{
			List<KeyValuePair<IEnumerator, float>> due = routines.FindAll(r => r.Value <= Time.time);
			routines.RemoveAll(r => r.Value <= Time.time);
			foreach (KeyValuePair<IEnumerator, float> r in due) StartCoroutine(r.Key);
		}
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		/// <summary>Turns about the axis in the object's own space.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = (localRotation * Quaternion.AngleAxis(angle, axis)).normalized;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		/// <summary>Turns +z toward the point, with world up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}
}
