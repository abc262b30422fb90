/*
 * Tests each game through the example scenes. Each test loads a scene with SceneManager.LoadScene,
 * then plays it by sending Programa.Tocar the same "Component.Method argument" lines a player
 * would type. The results are checked by looking up objects by name. GameObject.Find only sees
 * active objects, so a null lookup means the object is hidden. The helpers read what a named
 * object shows: the text or sprite name of its first Text or Image, searching its children too.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// El estado del motor es estatico: las pruebas no corren en paralelo
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Cada juego con las escenas del ejemplo y los toques como los escribe el jugador
public class JuegosTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so the scenes are registered before each one;
	/// repeating this only overwrites the same entries.
	/// </summary>
	public JuegosTests()
	{
		Escenas.Registrar();
	}

	/// <summary>
	/// Returns null for an object that is inactive or sits under an inactive parent, which is how
	/// the tests detect hidden panels and used tiles.
	/// </summary>
	private static GameObject Objeto(string nombre)
	{
		return GameObject.Find(nombre);
	}

	/// <summary>
	/// GetComponentInChildren checks the object first and then its children depth-first, so for an
	/// ESPACIO_LETRAS slot it reaches the LETRA child's Text.
	/// </summary>
	private static string Texto(string nombre)
	{
		return Objeto(nombre).GetComponentInChildren<Text>().text;
	}

	/// <summary>
	/// Sprite names are file names without their extension, so comparing one with a word checks
	/// which word's picture is shown.
	/// </summary>
	private static string Imagen(string nombre)
	{
		return Objeto(nombre).GetComponentInChildren<Image>().sprite.name;
	}

	private static List<PanelData> Paneles()
	{
		return Object.FindObjectOfType<DataController>().paneles;
	}

	// Las fichas de letras que se ven
	private static IEnumerable<string> Fichas()
	{
		// Keeps only the letter tiles still active; a tile that is hidden after a correct touch
		// drops out of the list.
		return Enumerable.Range(1, GameConstants.MAX_LETRAS_PALABRA).Select(i => GameConstants.ESPACIO_LETRAS + i).Where(f => Objeto(f));
	}

	private static string[] Letras(string palabra)
	{
		// First throws if no panel has that word, which fails the test.
		return Paneles().SelectMany(p => p.palabras).First(p => p.palabra == palabra).letras;
	}

	private static bool ErrorSuena()
	{
		// The error sound is the AudioSource that Escenas puts on the GAME_CONTROLLER object.
		return Objeto(GameConstants.GAME_CONTROLLER).GetComponent<AudioSource>().isPlaying;
	}

	[Fact]
	public void DataControllerCargaLosPanelesDelArchivoOGuardaLosQueTenia()
	{
		SceneManager.LoadScene("Juega");
		List<PanelData> paneles = Paneles();
		// Expects 27 panels, one per letter including Ñ, and at least seven words in each.
		Assert.Equal("ABCDEFGHIJKLMNÑOPQRSTUVWXYZ", string.Concat(paneles.Select(p => p.letra)));
		Assert.All(paneles, p => Assert.True(p.palabras.Count >= 7));

		// This scene builds a DataController with no data file and a preset list; Assert.Same then
		// expects that list to survive Awake and Start untouched.
		SceneManager.RegistrarEscena("SinArchivo", () => new GameObject(GameConstants.DATA_CONTROLLER).AddComponent<DataController>().paneles = paneles);
		SceneManager.LoadScene("SinArchivo");
		Assert.Same(paneles, Paneles());
	}

	[Fact]
	public void JuegaLlenaLosHuecosEnOrdenYMuestraElFin()
	{
		SceneManager.LoadScene("Juega");
		string[] letras = Letras(Imagen(GameConstants.FICHA_IMAGEN));
		// Both sides are sorted because the tiles may show the word's letters in any order.
		Assert.Equal(letras.OrderBy(l => l), Fichas().Select(Texto).OrderBy(l => l));

		// Una ficha equivocada no llena nada
		string mala = Fichas().First(f => Texto(f) != letras[0]);
		// The wrong tile must play its error trigger and the error sound while the first hole
		// stays empty.
		Programa.Tocar("GameController.clickLetra " + mala);
		Assert.Equal(GameConstants.TG_ERROR, Objeto(mala).GetComponentInChildren<Animator>().ultimoTrigger);
		Assert.True(ErrorSuena());
		Assert.Equal("", Texto(GameConstants.LETRA_INCOGNITA + 1));

		// Each letter is taken from whichever active tile shows it. When a letter repeats, any
		// matching tile will do, since the used one then disappears.
		for(int i = 0; i < letras.Length; i++)
		{
			Assert.Null(Objeto(GameConstants.END_GAME_PANEL));
			string ficha = Fichas().First(f => Texto(f) == letras[i]);
			Programa.Tocar("GameController.clickLetra " + ficha);
			Assert.Equal(letras[i], Texto(GameConstants.LETRA_INCOGNITA + (i + 1)));
			Assert.Null(Objeto(ficha));
		}
		Assert.NotNull(Objeto(GameConstants.END_GAME_PANEL));
	}

	[Fact]
	public void JuegaReloadRepiteLaPalabraLimpiaYNextSacaOtraDeLaAALaG()
	{
		SceneManager.LoadScene("Juega");
		string palabra = Imagen(GameConstants.FICHA_IMAGEN);
		Programa.Tocar("GameController.clickLetra " + Fichas().First(f => Texto(f) == Letras(palabra)[0]));

		Programa.Tocar("GameController.Reload");
		Assert.Equal(palabra, Imagen(GameConstants.FICHA_IMAGEN));
		Assert.Equal("", Texto(GameConstants.LETRA_INCOGNITA + 1));

		// The first seven panels (A to G) with their first seven words each. Assert.Subset checks
		// that every word seen after 20 Next calls comes from that set.
		List<string> lite = Paneles().Take(7).SelectMany(p => p.palabras.Take(7)).Select(p => p.palabra).ToList();
		HashSet<string> vistas = new HashSet<string>();
		for(int i = 0; i < 20; i++)
		{
			Programa.Tocar("GameController.Next");
			vistas.Add(Imagen(GameConstants.FICHA_IMAGEN));
		}
		Assert.Subset(lite.ToHashSet(), vistas);
		Assert.True(vistas.Count > 1);
	}

	[Fact]
	public void AprendeReconoceLaFotoDeLaPalabra()
	{
		SceneManager.LoadScene("Aprende");
		string palabra = Texto(GameConstants.FICHA_PALABRA);
		string[] fotos = Enumerable.Range(1, 4).Select(i => GameConstants.FICHA_IMAGEN + "_" + i).ToArray();
		// Single requires exactly one photo to match the word.
		string correcta = fotos.Single(f => Imagen(f) == palabra);
		string otra = fotos.First(f => f != correcta);

		Programa.Tocar("AprendeController.CheckImagenCorrecta " + otra);
		Assert.Equal(GameConstants.TG_ERROR, Objeto(otra).GetComponentInChildren<Animator>().ultimoTrigger);
		Assert.True(ErrorSuena());
		Assert.Null(Objeto(GameConstants.END_GAME_PANEL));

		Programa.Tocar("AprendeController.CheckImagenCorrecta " + correcta);
		Assert.NotNull(Objeto(GameConstants.END_GAME_PANEL));
	}

	[Fact]
	public void AbecedarioMuestraLaLetraGuardadaEnMinusculasYOcultaLaFlechaDeLaG()
	{
		SceneManager.LoadScene("Juega");
		// Index 6 is the seventh panel, G (A is 0). Type 1 is checked below as lowercase text.
		Programa.Tocar("SceneController.SetearIndice 6");
		Programa.Tocar("SceneController.SetearTipoAbcedario 1");
		Programa.Tocar("SceneController.AbrirEscenaInglesLetra");
		Assert.Equal("G", Imagen("Imagen_FichaLetra"));
		for(int i = 0; i < 7; i++)
		{
			string palabra = Paneles()[6].palabras[i].palabra;
			Assert.Equal(palabra, Imagen("Imagen_Ficha" + i));
			// The whole string is lowercased, tag included. For a word "GATO" the expected text is
			// "<color=#ff0000>g</color>ato".
			Assert.Equal(("<color=#FF0000>G</color>" + palabra.Substring(1)).ToLower(), Texto("Text_Ficha" + i));
		}
		Assert.Null(Objeto("ButtonDer"));
		Assert.NotNull(Objeto("ButtonIzq"));

		Programa.Tocar("GameControllerAbecedario.Previous");
		Assert.Equal("F", Imagen("Imagen_FichaLetra"));
		Assert.NotNull(Objeto("ButtonDer"));
		Programa.Tocar("GameControllerAbecedario.Next");
		Assert.Equal("G", Imagen("Imagen_FichaLetra"));
		Assert.Null(Objeto("ButtonDer"));
	}

	[Fact]
	public void AbecedarioEnMayusculasLlegaALaAYALaLetraElegida()
	{
		SceneManager.LoadScene("Juega");
		// Index 1 is B, so one Previous reaches A, where the left arrow is hidden.
		Programa.Tocar("SceneController.SetearIndice 1");
		Programa.Tocar("SceneController.SetearTipoAbcedario 0");
		Programa.Tocar("SceneController.AbrirEscenaInglesLetra");
		Programa.Tocar("GameControllerAbecedario.Previous");
		Assert.Equal("A", Imagen("Imagen_FichaLetra"));
		Assert.Null(Objeto("ButtonIzq"));
		// La letra acentuada conserva su acento en rojo
		Assert.Equal("<color=#FF0000>Á</color>RBOL", Texto("Text_Ficha1"));

		// La letra elegida pone las flechas como al abrir
		Programa.Tocar("GameControllerAbecedario.SelecionarLetraPanel 6");
		Assert.Null(Objeto("ButtonDer"));
		Assert.NotNull(Objeto("ButtonIzq"));

		// Si la letra no es la primera, se colorea dentro de la palabra
		Programa.Tocar("GameControllerAbecedario.SelecionarLetraPanel 17");
		// Counting from A = 0 with Ñ at 14 gives O = 15, P = 16, Q = 17.
		Assert.Equal("Q", Imagen("Imagen_FichaLetra"));
		Assert.Equal("ES<color=#FF0000>Q</color>UÍ", Texto("Text_Ficha1"));
		// Index 21 is U (R = 18, S = 19, T = 20). The expected text shows that the accented Ú in
		// BAÚL is the one highlighted.
		Programa.Tocar("GameControllerAbecedario.SelecionarLetraPanel 21");
		Assert.Equal("BA<color=#FF0000>Ú</color>L", Texto("Text_Ficha5"));
	}

	[Fact]
	public void SceneControllerMenuMusicaTiendaYSalir()
	{
		// Opening the menu hides the panel and UI and shows Menu; closing it restores both.
		SceneManager.LoadScene("Aprende");
		Programa.Tocar("SceneController.showMenu");
		Assert.Null(Objeto(GameConstants.APRENDE));
		Assert.Null(Objeto("UI"));
		Assert.NotNull(Objeto("Menu"));
		Programa.Tocar("SceneController.closeMenu");
		Assert.NotNull(Objeto(GameConstants.APRENDE));
		Assert.NotNull(Objeto("UI"));
		Assert.Null(Objeto("Menu"));

		// The music is the AudioSource that Escenas adds to the panel; each MusicaCompleta touch
		// flips whether it is playing.
		AudioSource musica = Objeto(GameConstants.APRENDE).GetComponent<AudioSource>();
		Programa.Tocar("SceneController.MusicaCompleta");
		Assert.True(musica.isPlaying);
		Programa.Tocar("SceneController.MusicaCompleta");
		Assert.False(musica.isPlaying);

		// The OpenURL stub only prints and stores the last address, so no browser opens.
		Programa.Tocar("SceneController.LanzarURL");
		Assert.StartsWith("https://play.google.com/store/apps/", Application.ultimaURL);
		bool cerrado = false;
		System.Action cerrar = () => cerrado = true;
		// The stub's Quit raises quitting. The handler is removed afterwards because the event is
		// static and would otherwise stay attached for later tests.
		Application.quitting += cerrar;
		Programa.Tocar("SceneController.CloseGame");
		Application.quitting -= cerrar;
		Assert.True(cerrado);
	}
}
