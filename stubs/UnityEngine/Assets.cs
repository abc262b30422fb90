// Stand-in for the Unity engine: assets, their components, and Resources and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	public class Camera : Component
	{
	}

	// No hay dispositivo de sonido: Play y Stop solo cambian isPlaying
	public class AudioSource : Component
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Component
	{
		// El ultimo trigger, para que se pueda ver
		public string ultimoTrigger { get; private set; }

		public void SetTrigger(string name)
		{
			ultimoTrigger = name;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Resources
	{
		// Cada imagen es un Sprite y cada sonido un AudioClip, con el nombre de su archivo
		private static Dictionary<string, Type> tipos = new Dictionary<string, Type>
		{
			{ ".png", typeof(Sprite) }, { ".jpg", typeof(Sprite) },
			{ ".wav", typeof(AudioClip) }, { ".ogg", typeof(AudioClip) }, { ".mp3", typeof(AudioClip) }
		};

		// Todos los archivos de la carpeta Resources/path junto al programa; vacio si no existe
		public static T[] LoadAll<T>(string path) where T : Object, new()
		{
			string carpeta = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if(!Directory.Exists(carpeta))
			{
				return new T[0];
			}
			return Directory.GetFiles(carpeta).OrderBy(f => f, StringComparer.Ordinal)
				.Where(f => tipos.GetValueOrDefault(Path.GetExtension(f).ToLower()) == typeof(T))
				.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public static class JsonUtility
	{
		// Llena los campos publicos por su nombre exacto
		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}
