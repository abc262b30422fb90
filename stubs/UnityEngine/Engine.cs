// Stand-in for the Unity engine: log, random numbers, saved preferences and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static System.Random generador = new System.Random();

		// El maximo queda fuera
		public static int Range(int min, int max)
		{
			return generador.Next(min, max);
		}
	}

	// Se guardan en memoria mientras dura el programa
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> enteros = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return enteros.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			enteros[key] = value;
		}
	}

	public static class Application
	{
		public static event Action quitting;

		// No hay navegador: guardamos la ultima direccion para el programa y las pruebas
		public static string ultimaURL { get; private set; }

		public static void Quit()
		{
			quitting?.Invoke();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("URL: " + url);
			ultimaURL = url;
		}
	}
}
