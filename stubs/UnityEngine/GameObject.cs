// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Transform and Vector3.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}// DontDestroyOnLoad
		
		// a prefab is kept inactive; its copy is active
		public static GameObject Instantiate(GameObject original)
		{
			GameObject go = new GameObject(original.name + "(Clone)");
			go.SetActive(false);
			go.transform.localPosition = original.transform.localPosition;
			foreach (MonoBehaviour component in original.components)
			{
				go.Attach((MonoBehaviour)component.MemberwiseClone());
			}// foreach
			go.SetActive(true);
			return go;
		}// Instantiate
	}// class Object
	
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}// class Component
	
	public struct Vector3
	{
		public float x, y, z;
	}// struct Vector3
	
	public class Transform : Component, IEnumerable
	{
		private readonly List<Transform> _children = new List<Transform>();
		private Transform _parent;
		public Vector3 localPosition;
		
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent._children.Remove(this);
				_parent = value;
				if (value != null)
					value._children.Add(this);
			}// set
		}// parent
		
		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}// GetEnumerator
	}// class Transform
	
	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
		internal bool kept;
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; }
		
		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform.gameObject = this;
			all.Add(this);
		}// GameObject
		
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}// AddComponent
		
		internal void Attach(MonoBehaviour component)
		{
			component.Reset(this);
			components.Add(component);
			if (activeSelf)
				component.Wake();
		}// Attach
		
		public T GetComponent<T>() where T : class
		{
			foreach (MonoBehaviour component in components)
			{
				if (component is T)
					return component as T;
			}// foreach
			return null;
		}// GetComponent
		
		public void SetActive(bool value)
		{
			bool wake = value && !activeSelf;
			activeSelf = value;
			if (wake)
			{
				foreach (MonoBehaviour component in components.ToArray())
					component.Wake();
			}// if
		}// SetActive
		
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour component in components.ToArray())
				received |= component.Call(methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}// SendMessage
		
		internal void Destroy()
		{
			transform.parent = null;
			all.Remove(this);
			foreach (MonoBehaviour component in components)
			{
				if (component.awake)
					component.Call("OnDestroy");
			}// foreach
		}// Destroy
	}// class GameObject
}
