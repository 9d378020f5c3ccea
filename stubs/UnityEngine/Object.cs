// Stand-in for Unity's engine API: objects, game objects and components, with no engine behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; } = "";

		public static implicit operator bool(Object exists)
		{
			return (object)exists != null;
		}

		// A real copy, as Unity makes one: the object and its parts (a game object's components)
		// are new, plain data inside them is copied deep, and references to other objects stay shared.
		public static T Instantiate<T>(T original) where T : Object
		{
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (Object part in original.Parts())
			{
				copies[part] = RuntimeHelpers.GetUninitializedObject(part.GetType());
			}
			foreach (Object part in original.Parts())
			{
				CopyFields(part, copies[part], copies);
			}
			T copy = (T)copies[original];
			copy.name = original.name + "(Clone)";
			return copy;
		}

		internal virtual IEnumerable<Object> Parts()
		{
			yield return this;
		}

		private static void CopyFields(object source, object target, Dictionary<object, object> copies)
		{
			for (Type type = source.GetType(); type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					field.SetValue(target, CopyValue(field.GetValue(source), copies));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<object, object> copies)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (copies.TryGetValue(value, out object copy))
			{
				return copy;
			}
			if (value is Object || value is Delegate)
			{
				return value;
			}
			if (value is Array array)
			{
				Array newArray = (Array)array.Clone();
				copies[value] = newArray;
				for (int i = 0; i < array.Length; i++)
				{
					newArray.SetValue(CopyValue(array.GetValue(i), copies), i);
				}
				return newArray;
			}
			if (value is IList list)
			{
				IList newList = (IList)Activator.CreateInstance(value.GetType());
				copies[value] = newList;
				foreach (object item in list)
				{
					newList.Add(CopyValue(item, copies));
				}
				return newList;
			}
			copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
			copies[value] = copy;
			CopyFields(value, copy, copies);
			return copy;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Transform : Component
	{
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject : Object
	{
		private readonly List<Component> m_components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// As in Unity, the new component's Awake runs as soon as it is added.
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			m_components.Add(component);
			componentType.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>()
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		// A game object here has no children, so this is its own components of that type.
		public T[] GetComponentsInChildren<T>()
		{
			return m_components.OfType<T>().ToArray();
		}

		internal override IEnumerable<Object> Parts()
		{
			return m_components.Prepend<Object>(this);
		}
	}
}
