// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) with only the members this game calls. The scene loop is in SceneHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored here, whereas Unity adds the required component when this one is
		/// added.
		/// </summary>
		public RequireComponent(Type type) {
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>False when null or destroyed.</summary>
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			SceneHost.destroyLater(obj);
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type) {
			foreach (Component c in SceneHost.activeComponents()) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (Component c in SceneHost.activeComponents()) {
				if (c is T t) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// The rotation argument is ignored in this stub, while Unity sets the copy's rotation to
		/// it.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Instantiate(original);
			(copy as GameObject ?? (copy as Component).gameObject).transform.position = position;
			return copy;
		}

		/// <summary>
		/// Copies the object with its children and components. Public and serialized fields are
		/// copied, references inside the copied tree point at the copies; the copy is in the scene.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject root = copyTree(source, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					copyFields(pair.Key, pair.Value, copies);
				}
			}
			SceneHost.awakeTree(root);
			return (T)copies[original];
		}

		private static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			// The copy keeps the source's name, whereas Unity adds "(Clone)" to the name of an
			// instantiated object.
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					copies[c] = copy.attach((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			foreach (Transform child in source.transform.children) {
				copyTree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		private static void copyFields(Object source, Object copy, Dictionary<Object, Object> copies) {
			for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (field.IsPublic || field.IsDefined(typeof(SerializeField))) {
						field.SetValue(copy, copyValue(field.GetValue(source), copies));
					}
				}
			}
		}

		private static object copyValue(object value, Dictionary<Object, Object> copies) {
			if (value is Object obj && copies.TryGetValue(obj, out Object copy)) {
				return copy;
			}
			// Only generic lists are copied, so arrays and other non-Object references stay shared
			// between original and copy here, whereas Unity gives the copy its own serialized
			// arrays.
			if (value is IList list && value.GetType().IsGenericType) {
				IList copiedList = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copiedList.Add(copyValue(item, copies));
				}
				return copiedList;
			}
			return value;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			attach(new Transform());
			SceneHost.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the
			// object's scripts.
			activeSelf = value;
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = (T)attach(new T());
			SceneHost.awake(component);
			return component;
		}

		internal Component attach(Component component) {
			component.owner = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return SceneHost.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return owner.GetComponent(type);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the routine now up to its first yield, then on later frames.</summary>
		public void StartCoroutine(IEnumerator routine) {
			SceneHost.startCoroutine(this, routine);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			// Parent rotation and scale are ignored here, unlike Unity, whose world position
			// applies both.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(Vector3 translation) {
			localPosition = localPosition + translation;
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}
	}
}
