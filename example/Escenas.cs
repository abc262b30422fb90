/*
 * Builds each scene's objects in code, because the scripts look them up by name. Registrar links
 * three scene names to closures that SceneManager.LoadScene runs after it empties the scene. Each
 * closure calls Construir. Construir makes the objects every scene shares and then hands the game
 * panel, the controller object and the error sound to Juega, Aprende or Abecedario. Those add the
 * scene's controller script and the named children it reads. Every object with no parent is also
 * kept in raices, which Programa prints from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Construye en codigo los objetos de cada escena, con los nombres que buscan los scripts
public static class Escenas
{
	// Los objetos raiz de la escena cargada, para mostrarlos
	public static List<GameObject> raices = new List<GameObject>();

	/// <summary>
	/// Must run before any SceneManager.LoadScene with these names. Registering again replaces the
	/// same keys, so calling it more than once is harmless.
	/// </summary>
	public static void Registrar()
	{
		SceneManager.RegistrarEscena("Juega", () => Construir("Juega", Juega));
		SceneManager.RegistrarEscena("Aprende", () => Construir(GameConstants.APRENDE, Aprende));
		SceneManager.RegistrarEscena("escenaIngles", () => Construir("escenaIngles", Abecedario));
	}

	/// <summary>
	/// The parent is set before the object is returned, so it is already in the hierarchy. Root
	/// objects go into raices, and their children are reached later by walking each transform.
	/// </summary>
	private static GameObject Nuevo(string nombre, Transform padre)
	{
		GameObject objeto = new GameObject(nombre);
		objeto.transform.parent = padre;
		if(padre == null)
		{
			raices.Add(objeto);
		}
		return objeto;
	}

	// Lo que tienen todas las escenas: camara, datos, controladores, UI, menu y el panel del juego
	private static void Construir(string nombrePanel, Action<Transform, GameObject, AudioSource> juego)
	{
		// Loading a scene starts a fresh list of roots; otherwise the previous scene's roots would
		// still be printed.
		raices.Clear();
		Camera camara = Nuevo("Main Camera", null).AddComponent<Camera>();
		// The data is read from Resources/GameData.json next to the program. File.ReadAllText
		// throws if the file is missing, so no scene can be built without it.
		string datos = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "GameData.json"));
		Nuevo(GameConstants.DATA_CONTROLLER, null).AddComponent<DataController>().dataFile = new TextAsset(datos);
		GameObject control = Nuevo(GameConstants.GAME_CONTROLLER, null);
		// This AudioSource sits on the GAME_CONTROLLER object and is passed to the controller
		// script as its error sound; the tests read it there.
		AudioSource errorSound = control.AddComponent<AudioSource>();

		GameObject objetoEscenas = Nuevo("SceneController", null);
		objetoEscenas.AddComponent<AudioSource>();
		SceneController escenas = objetoEscenas.AddComponent<SceneController>();
		escenas.camara = camara;
		escenas.UI = Nuevo("UI", null);
		escenas.menu = Nuevo("Menu", null);
		// The menu starts inactive, so GameObject.Find and FindObjectOfType skip it until it is
		// shown.
		escenas.menu.SetActive(false);
		// El panel del juego con su musica de fondo
		escenas.activeScene = Nuevo(nombrePanel, Nuevo(GameConstants.CONTENEDOR_ESCENAS, null).transform);
		escenas.activeScene.AddComponent<AudioSource>();

		// The scene-specific controller script is added only here, after SceneController, so it
		// comes later in creation order.
		juego(escenas.activeScene.transform, control, errorSound);
	}

	private static void Juega(Transform panel, GameObject control, AudioSource errorSound)
	{
		control.AddComponent<GameController>().errorSound = errorSound;
		Nuevo(GameConstants.FICHA_BOTON, panel).AddComponent<AudioSource>();
		Nuevo(GameConstants.FICHA_IMAGEN, panel).AddComponent<Image>();
		Transform huecosPalabra = Nuevo(GameConstants.HUECOS_PALABRA, panel).transform;
		Transform huecoLetras = Nuevo(GameConstants.HUECOS_LETRAS, panel).transform;
		// Slots run from 1 to MAX_LETRAS_PALABRA, and their names end in that number. With i = 3
		// the slots are LETRA_INCOGNITA + 3 and ESPACIO_LETRAS + 3, the latter holding LETRA + 3.
		for(int i = 1; i <= GameConstants.MAX_LETRAS_PALABRA; i++)
		{
			Nuevo(GameConstants.LETRA_INCOGNITA + i, huecosPalabra).AddComponent<Text>();
			// Cada ficha tiene un hijo con su letra y su animacion de error
			GameObject letra = Nuevo(GameConstants.LETRA + i, Nuevo(GameConstants.ESPACIO_LETRAS + i, huecoLetras).transform);
			letra.AddComponent<Text>();
			letra.AddComponent<Animator>();
		}
		Nuevo(GameConstants.END_GAME_PANEL, panel);
	}

	// En Aprende el panel es el objeto Aprende que contiene las fotos
	private static void Aprende(Transform panel, GameObject control, AudioSource errorSound)
	{
		control.AddComponent<AprendeController>().errorSound = errorSound;
		GameObject fichaPalabra = Nuevo(GameConstants.FICHA_PALABRA, panel);
		fichaPalabra.AddComponent<Text>();
		fichaPalabra.AddComponent<AudioSource>();
		// Four photo slots named FICHA_IMAGEN_1 to FICHA_IMAGEN_4. The Image and Animator are on
		// the Vibracion child, so they are reached with GetComponentInChildren.
		for(int i = 1; i <= 4; i++)
		{
			GameObject vibracion = Nuevo("Vibracion", Nuevo(GameConstants.FICHA_IMAGEN + "_" + i, panel).transform);
			vibracion.AddComponent<Image>();
			vibracion.AddComponent<Animator>();
		}
		Nuevo(GameConstants.END_GAME_PANEL, panel);
	}

	private static void Abecedario(Transform panel, GameObject control, AudioSource errorSound)
	{
		control.AddComponent<GameControllerAbecedario>().errorSound = errorSound;
		Nuevo("Imagen_FichaLetra", panel).AddComponent<Image>();
		// Seven cards, Ficha0 to Ficha6, numbered from 0 unlike the Juega slots. Each card has its
		// own sound, with its image and text on children.
		for(int i = 0; i < 7; i++)
		{
			Transform ficha = Nuevo("Ficha" + i, panel).transform;
			ficha.gameObject.AddComponent<AudioSource>();
			Nuevo("Imagen_Ficha" + i, ficha).AddComponent<Image>();
			Nuevo("Text_Ficha" + i, ficha).AddComponent<Text>();
		}
		Nuevo("ButtonIzq", panel);
		Nuevo("ButtonDer", panel);
	}
}
