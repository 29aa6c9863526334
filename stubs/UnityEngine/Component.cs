// Stand-in for the Unity engine (not Unity's code): Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public string tag
		{
			get { return owner.tag; }
			// Any string is stored as the tag in this stub, while Unity throws when the tag is not
			// defined in the project.
			set { owner.tag = value; }
		}

		internal override string GetName()
		{
			return owner != null ? owner.name : base.GetName();
		}

		internal override void SetName(string value)
		{
			if (owner != null)
			{
				owner.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public Camera camera { get { return owner.camera; } }

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			owner.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
				{
					return;
				}
				enabledFlag = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && awoken && owner.activeInHierarchy && owner.InScene)
				{
					Engine.Call(b, value ? "OnEnable" : "OnDisable", null, false);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return StartCoroutine((IEnumerator)m.Invoke(this, args));
		}

		public void Invoke(string methodName, float time)
		{
			Engine.StartCoroutine(this, Delayed(methodName, time));
		}

		IEnumerator Delayed(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName, null, false);
		}
	}
}
