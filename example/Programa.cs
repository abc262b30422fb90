using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Hace la parte del motor: carga la escena y pasa a los scripts los toques escritos
public static class Programa
{
	public static void Main(string[] args)
	{
		bool cerrado = false;
		Application.quitting += () => cerrado = true;
		Escenas.Registrar();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "Juega");
		Mostrar();

		string linea;
		while(!cerrado && (linea = Console.ReadLine()) != null)
		{
			if(linea.Trim().Length > 0)
			{
				Tocar(linea);
				Mostrar();
			}
		}
	}

	// Un toque como lo guarda el OnClick de un boton: Componente.Metodo [argumento]
	public static void Tocar(string linea)
	{
		string[] partes = linea.Trim().Split(' ', 2);
		string[] llamada = partes[0].Split('.');
		string argumento = partes.Length > 1 ? partes[1].Trim() : null;

		Type tipo = typeof(GameConstants).Assembly.GetType(llamada[0]);
		UnityEngine.Object script = tipo == null ? null : UnityEngine.Object.FindObjectOfType(tipo);
		MethodInfo metodo = script && llamada.Length == 2 ? tipo.GetMethod(llamada[1]) : null;
		if(metodo == null)
		{
			Console.WriteLine("No existe " + partes[0]);
			return;
		}

		// El objeto nombrado queda seleccionado, como si se hubiera tocado
		GameObject objeto = argumento == null ? null : GameObject.Find(argumento);
		if(objeto)
		{
			EventSystem.current.SetSelectedGameObject(objeto);
		}
		ParameterInfo[] parametros = metodo.GetParameters();
		Type tipoParametro = parametros.Length > 0 ? parametros[0].ParameterType : null;
		if(argumento != null && !objeto && (tipoParametro == null || typeof(UnityEngine.Object).IsAssignableFrom(tipoParametro)))
		{
			Console.WriteLine("No existe el objeto " + argumento);
			return;
		}

		try
		{
			object valor = tipoParametro == typeof(int) ? int.Parse(argumento)
				: tipoParametro == typeof(GameObject) ? objeto
				: tipoParametro != null && tipoParametro.IsSubclassOf(typeof(Component)) ? objeto.GetComponent(tipoParametro)
				: argumento;
			metodo.Invoke(script, parametros.Length > 0 ? new[] { valor } : null);
		}
		catch(Exception e)
		{
			// Como en Unity, el error se muestra y el juego sigue
			Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
		}
	}

	// Lo que ve el jugador: los objetos activos y lo que muestra cada uno
	private static void Mostrar()
	{
		Escenas.raices.ForEach(raiz => Mostrar(raiz.transform, ""));
		Console.WriteLine();
	}

	private static void Mostrar(Transform objeto, string sangria)
	{
		if(!objeto.gameObject.activeSelf)
		{
			return;
		}
		string linea = sangria + objeto.gameObject.name;
		Text texto = objeto.GetComponent<Text>();
		Image imagen = objeto.GetComponent<Image>();
		AudioSource sonido = objeto.GetComponent<AudioSource>();
		Animator animacion = objeto.GetComponent<Animator>();
		if(texto)
		{
			linea += " \"" + texto.text + "\"";
		}
		if(imagen)
		{
			linea += " imagen:" + (imagen.sprite ? imagen.sprite.name : "-");
		}
		if(sonido)
		{
			linea += " sonido:" + (sonido.clip ? sonido.clip.name : "-") + (sonido.isPlaying ? " (suena)" : "");
		}
		if(animacion && animacion.ultimoTrigger != null)
		{
			linea += " trigger:" + animacion.ultimoTrigger;
		}
		Console.WriteLine(linea);
		foreach(Transform hijo in objeto)
		{
			Mostrar(hijo, sangria + "  ");
		}
	}
}
