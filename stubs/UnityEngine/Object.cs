// Stand-in for the Unity engine (not Unity's code): the base Object, its lifetime and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value;
		}

		public override string ToString()
		{
			// This uses the short type name, so a GameObject named Cube gives Cube (GameObject),
			// while Unity prints the full name, Cube (UnityEngine.GameObject).
			return name + " (" + GetType().Name + ")";
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			// Two different destroyed objects compare equal here, because neither counts as live.
			// Unity compares such a pair by identity and answers false, and treats a destroyed
			// object as equal only to a null reference.
			bool aLive = a;
			bool bLive = b;
			if (!aLive || !bLive)
			{
				return !aLive && !bLive;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && ReferenceEquals(o, null))
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			if (ReferenceEquals(original, null))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (go == null && component == null)
			{
				return CopyAsset(original);
			}
			GameObject source = go != null ? go : component.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			Engine.Wake(copy);
			return go != null ? (Object)copy : map[component];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				copy.transform.AttachTo(parent);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = nc;
				copy.Attach(nc);
			}
			foreach (Transform child in source.transform.children)
			{
				CopyHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static Object CopyAsset(Object original)
		{
			Object copy = (Object)original.MemberwiseClone();
			copy.destroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Engine components keep all their state; the game's scripts keep what Unity serializes.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
					{
						if (f.Name != "enabledFlag")
						{
							continue;
						}
					}
					else if (!engineType && ((f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
					{
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map, engineType));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, bool deep)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
			{
				return value;
			}
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
				{
					return mapped;
				}
				return o is Material ? CopyAsset(o) : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map, deep), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map, deep));
				}
				return copy;
			}
			IDictionary dict = value as IDictionary;
			if (dict != null && value.GetType().IsGenericType)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in dict)
				{
					copy[e.Key] = CopyValue(e.Value, map, deep);
				}
				return copy;
			}
			if (deep && !value.GetType().IsValueType && value.GetType().Assembly == typeof(Object).Assembly && !(value is Delegate))
			{
				object copy = value.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(copy, CopyValue(f.GetValue(value), map, deep));
				}
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float delay)
		{
			if (obj)
			{
				Engine.QueueDestroy(obj, Time.time + delay);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (type.IsInstanceOfType(c))
						{
							found.Add(c);
						}
					}
				}
			}
			return found.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}
}
