// Stand-in for Unity's engine (UnityEngine.dll): objects, components and the lifecycle of scripts.
// Plain behaviour of what the game's scripts call; not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; } = "";

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_bDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o) || (o == null && !this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original)
		{
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_strAssetPath = "";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.Clone(go, null, map);
			clone.name = go.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component)
					Remap(o, map);
			Engine.Activate(clone, false);
			return comp != null ? map[comp] : clone;
		}

		static void Remap(object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					if (v is Object && map.ContainsKey((Object)v))
						f.SetValue(target, map[(Object)v]);
					else if (v is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) is Object && map.ContainsKey((Object)a.GetValue(i)))
								a.SetValue(map[(Object)a.GetValue(i)], i);
						f.SetValue(target, a);
					}
				}
			}
		}

		/// <summary>
		/// Destroys at once, unlike Unity, where Destroy waits until the end of the frame and only
		/// DestroyImmediate acts at once.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o)
				return;
			if (o is GameObject)
				((GameObject)o).DestroyTree(true);
			else if (o is Component)
			{
				Component c = (Component)o;
				Engine.Call(c, "OnDisable", null);
				Engine.Call(c, "OnDestroy", null);
				c.gameObject.m_vComponents.Remove(c);
				c.m_bDestroyed = true;
			}
			else
				o.m_bDestroyed = true;
		}

		public static void DestroyImmediate(Object o)
		{
			Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.m_bKeep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.s_vObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				found.AddRange(go.m_vComponents.Where(type.IsInstanceOfType));
			}
			return found.ToArray();
		}

		internal object Copy()
		{
			return MemberwiseClone();
		}

		internal bool m_bDestroyed;
		internal string m_strAssetPath = "";
	}

	public class GameObject : Object
	{
		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_vComponents.Add(m_Transform);
			s_vObjects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_bActive; } }
		public bool activeInHierarchy { get { return m_bActive && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == m_bActive)
				return;
			if (value)
			{
				m_bActive = true;
				Engine.Activate(this, true);
			}
			else
			{
				if (activeInHierarchy)
					foreach (GameObject go in Tree())
						foreach (Component c in go.m_vComponents.ToArray())
							c.OnDeactivate();
				m_bActive = false;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.m_GameObject = this;
			Engine.SetSerializedDefaults(c, 0);
			m_vComponents.Add(c);
			Engine.Activate(this, false);
			return c;
		}

		public T GetComponent<T>()
		{
			return m_vComponents.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return m_vComponents.OfType<T>().ToArray();
		}

		/// <summary>
		/// Includes components on inactive children, unlike Unity, whose GetComponentsInChildren
		/// without includeInactive skips inactive GameObjects.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return Tree().SelectMany(go => go.m_vComponents.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool bReceived = false;
			if (activeInHierarchy)
				foreach (Component c in m_vComponents.ToArray())
					bReceived |= Engine.Call(c, methodName, value);
			if (!bReceived && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		/// <summary>
		/// The options argument is ignored, so nothing is logged when no component receives the
		/// message. Unity logs an error under RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (GameObject go in Tree())
				go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in m_Transform.m_vChildren.ToArray())
				foreach (GameObject go in child.gameObject.Tree())
					yield return go;
		}

		internal void DestroyTree(bool bDetach)
		{
			foreach (GameObject go in Tree().ToArray())
			{
				foreach (Component c in go.m_vComponents.ToArray())
				{
					if (go.activeInHierarchy)
						c.OnDeactivate();
					if (c.m_bAwoken)
						Engine.Call(c, "OnDestroy", null);
					c.m_bDestroyed = true;
				}
				go.m_bDestroyed = true;
				s_vObjects.Remove(go);
			}
			if (bDetach && m_Transform.parent != null)
				m_Transform.parent.m_vChildren.Remove(m_Transform);
		}

		internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, m_bActive = src.m_bActive };
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.localPosition = src.m_Transform.localPosition;
			go.m_Transform.localRotation = src.m_Transform.localRotation;
			go.m_Transform.localScale = src.m_Transform.localScale;
			go.m_Transform.parent = parent;
			foreach (Component c in src.m_vComponents.Skip(1))
			{
				Component copy = (Component)c.Copy();
				copy.m_GameObject = go;
				copy.m_bAwoken = copy.m_bStarted = false;
				copy.m_vRoutines = new List<Engine.Routine>();
				go.m_vComponents.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.m_Transform.m_vChildren)
				Clone(child.gameObject, go.m_Transform, map);
			return go;
		}

		internal static List<GameObject> s_vObjects = new List<GameObject>();
		internal List<Component> m_vComponents = new List<Component>();
		internal bool m_bKeep;
		bool m_bActive = true;
		Transform m_Transform;
	}

	public class Component : Object
	{
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		internal virtual bool isEnabled { get { return true; } }

		internal void OnDeactivate()
		{
			if (m_bAwoken && isEnabled)
				Engine.Call(this, "OnDisable", null);
			m_vRoutines.Clear();
		}

		internal GameObject m_GameObject;
		internal bool m_bAwoken;
		internal bool m_bStarted;
		internal List<Engine.Routine> m_vRoutines = new List<Engine.Routine>();
	}

	public class Behaviour : Component
	{
		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (value == m_bEnabled)
					return;
				m_bEnabled = value;
				if (m_bAwoken && gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		internal override bool isEnabled { get { return m_bEnabled; } }
		bool m_bEnabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { m_Enumerator = routine };
			m_vRoutines.Add(r);
			Engine.Resume(this, r);
			return r.m_Coroutine;
		}

		/// <summary>
		/// Also cancels anything queued by Invoke, because Invoke shares this list. In Unity,
		/// StopAllCoroutines leaves Invoke calls running, and only CancelInvoke removes them.
		/// </summary>
		public void StopAllCoroutines()
		{
			m_vRoutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			m_vRoutines.Add(new Engine.Routine { m_strInvoke = methodName, m_fWakeTime = Time.time + time });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public int childCount { get { return m_vChildren.Count; } }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (m_Parent != null)
					m_Parent.m_vChildren.Remove(this);
				m_Parent = value;
				if (value != null)
					value.m_vChildren.Add(this);
			}
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set
			{
				if (m_Parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
				Vector3 scale = m_Parent.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Transform GetChild(int index)
		{
			return m_vChildren[index];
		}

		public IEnumerator GetEnumerator()
		{
			return m_vChildren.ToList().GetEnumerator();
		}

		internal List<Transform> m_vChildren = new List<Transform>();
		Transform m_Parent;
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}

		internal float m_fSeconds;
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}
}
