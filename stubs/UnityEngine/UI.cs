// Stand-in for the Unity engine: UI components, the event system and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; }
	}

	public class Image : Component
	{
		public Sprite sprite { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Lo que construye cada escena, por su nombre
		private static Dictionary<string, Action> escenas = new Dictionary<string, Action>();

		public static void RegistrarEscena(string nombre, Action construir)
		{
			escenas[nombre] = construir;
		}

		// Cambia la escena cargada y llama a todos los Awake antes que a los Start
		public static void LoadScene(string sceneName)
		{
			if(!escenas.ContainsKey(sceneName))
			{
				Console.Error.WriteLine("Error: la escena '" + sceneName + "' no existe");
				return;
			}
			GameObject.escena.Clear();
			EventSystems.EventSystem.current.SetSelectedGameObject(null);
			escenas[sceneName]();

			List<MonoBehaviour> scripts = GameObject.ComponentesActivos().OfType<MonoBehaviour>().ToList();
			scripts.ForEach(s => Llamar(s, "Awake"));
			scripts.ForEach(s => Llamar(s, "Start"));
		}

		private static void Llamar(MonoBehaviour script, string metodo)
		{
			script.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
		}
	}
}
