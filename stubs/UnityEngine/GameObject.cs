// Stand-in for the Unity engine: objects of the loaded scene, their components and hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		// Como en Unity, un objeto que no existe es false en un if
		public static implicit operator bool(Object o)
		{
			return o is not null;
		}

		// Como lo escribe Debug.Log en Unity
		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// El primer componente de ese tipo en un objeto activo de la escena
		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return GameObject.ComponentesActivos().FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		// Los objetos de la escena cargada, en el orden en que se crearon
		internal static List<GameObject> escena = new List<GameObject>();
		internal List<Component> componentes = new List<Component>();
		private bool activo = true;

		public GameObject(string name)
		{
			this.name = name;
			escena.Add(this);
			AddComponent<Transform>();
		}

		// Los componentes de los objetos activos de la escena
		internal static IEnumerable<Component> ComponentesActivos()
		{
			return escena.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activo; } }

		// Activo cuando el y todos sus padres lo estan
		public bool activeInHierarchy
		{
			get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activo = value;
		}

		// Solo encuentra objetos activos
		public static GameObject Find(string name)
		{
			return escena.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return componentes.FirstOrDefault(type.IsInstanceOfType);
		}

		// Busca en el objeto y despues en sus hijos en profundidad, tambien en los inactivos
		public T GetComponentInChildren<T>() where T : Component
		{
			T c = GetComponent<T>();
			foreach(Transform hijo in transform)
			{
				if(c)
				{
					break;
				}
				c = hijo.gameObject.GetComponentInChildren<T>();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			componentes.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Transform : Component, IEnumerable
	{
		private List<Transform> hijos = new List<Transform>();
		private Transform padre;

		public Transform parent
		{
			get { return padre; }
			set
			{
				padre?.hijos.Remove(this);
				padre = value;
				padre?.hijos.Add(this);
			}
		}

		// Un hijo directo por su nombre, activo o no
		public Transform FindChild(string name)
		{
			return hijos.FirstOrDefault(h => h.gameObject.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return hijos.ToList().GetEnumerator();
		}
	}

	// El motor llama a los Awake y Start privados de los scripts al cargar la escena
	public class MonoBehaviour : Component
	{
	}
}
