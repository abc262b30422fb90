using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;

// Componente que incluye la logica de juego para APRENDE
public class AprendeController : MonoBehaviour 
{
	/// <summary>
	/// Played on every wrong pick, together with the shake trigger on the tapped picture.
	/// </summary>
	public AudioSource errorSound;

	/// <summary>
	/// This is compared with the lite constant in Awake. As written, the lite branch is always
	/// taken, so only seven letter panels are used.
	/// </summary>
	private string v = GameConstants.VERSION_APP_LITE;
	// La letra aqui no aparece por partes como en la parte aprende a escribir
	private GameObject aprende;
	// el panel que contiene la palabra
	private GameObject fichaPalabra;
	// palabra a utilizar
	private PalabraData palabra;
	private DataController dataCtrll;
	// El numero maximo de paneles para la version LITE
	private int maxRandomPanel;
	// abecedario para ubicar la posicion de la letra del panel
	private string paneles = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ";
	/// <summary>
	/// Sprites from four sheets are merged into one list. Lookups match by name, ignoring case, and
	/// the first match wins.
	/// </summary>
	private Sprite[] sprites;
	// Limita el numero de palabras a seleccionar. Para la version lite solo 7
	private int maxRandomPalabras = 7;
	private AudioClip[] palabrasSonido;
	private GameObject endGamePanel;

	/// <summary>
	/// Null means a new word must be drawn. Restart keeps it set, so the same word is shown again.
	/// </summary>
	private PanelData activePanel;
	private int palabraIndex;
	private Sprite imagenCorrecta;

	/// <summary>
	/// The scene objects must exist under these exact names. GameObject.Find does not see inactive
	/// objects, so EndGame must be active in the scene until this runs.
	/// </summary>
	private void Awake()
	{
		// Cargamos los datos
		dataCtrll = GameObject.Find(GameConstants.DATA_CONTROLLER).GetComponent<DataController>();
		fichaPalabra = GameObject.Find(GameConstants.FICHA_PALABRA);
		aprende = GameObject.Find(GameConstants.APRENDE);

		// Cargamos las imagenes
		sprites = Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "Abecedario1");
		sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "Abecedario2")).ToArray();
		sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "Abecedario3")).ToArray();
		sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "AbecedarioIngles1")).ToArray();

		// cargamos los sonidos de las palabras
		palabrasSonido = Resources.LoadAll<AudioClip>(GameConstants.PALABRAS_PATH);

		// EndGame is found first and then hidden. Hiding it before this lookup would make Find
		// return null.
		endGamePanel = GameObject.Find(GameConstants.END_GAME_PANEL);
		endGamePanel.SetActive(false);

		// dependiendo de la version activa el dismunto de data
		if(GameConstants.VERSION_APP_LITE.Equals(v))
		{
			// Panels 0 to 6 are drawn. With the alphabet order below, that is A to G.
			maxRandomPanel = 7;
		}
		else
		{
			maxRandomPanel = 26;
		}
	}

	// Para iniciar el juego reiniciamos el panel activo y configuramos los paneles de juego
	void Start () {
		activePanel = null;
		SetPanelBuscaImagen();
	}

	public void Next ()
	{
		activePanel = null;
		SetPanelBuscaImagen();
	}

	// Boton para reiniciar
	public void Restart()
	{
		// activePanel is not cleared, so the same word and picture come back. Only the picture
		// order is reshuffled.
		SetPanelBuscaImagen();
	}
		
	// Metodo para crear el juego
	private void SetPanelBuscaImagen()
	{
		ResetPanel();

		// solo reinicio los valores iniciales cuando no tengo un valor activo para panel, es decir cuano aparece una nueva palabra
		if(activePanel == null)
		{
			// Vemos que panel elegimos al azar
			activePanel = dataCtrll.GetRandomPanelData(maxRandomPanel);
			// De las palabras cargadas del panel escogemos una al azar
			palabraIndex = UnityEngine.Random.Range(0, maxRandomPalabras);

			// The index can be 0 to 6, so every panel must hold at least seven words.
			palabra = activePanel.palabras[palabraIndex];
		}
			
		// Despues de escoger la panatalla con las palabras con las imagenes, hay que escoger una palabra al azar
		string palabraStr = palabra.palabra.ToUpper ();

		// CargarImagenes reads the palabra field rather than palabraStr, so the word must be
		// chosen before this call.
		SetearPalabra(palabraStr);
		SetearSonido(palabraStr);
		CargarImagenes(activePanel, palabraIndex);
	}

	private void ResetPanel()
	{
		// Limpiamos el texto de la palabra
		fichaPalabra.GetComponent<Text>().text = string.Empty;
	}

	// Para la palabra
	private void SetearPalabra(string palabraStr)
	{
		fichaPalabra.GetComponent<Text>().text = palabraStr;
	}

	// Para el sonido de la palabra
	private void SetearSonido(string palabra)
	{
		// The match ignores case. If no clip is found, the previous clip stays on the AudioSource.
		AudioClip sonido = palabrasSonido.ToList().Find(s => s.name.ToUpper() == palabra.ToUpper());
		if(sonido == null)
		{
			Debug.Log("No tenemos el sonido de la palabra:" + palabra);
		}
		else
		{
			fichaPalabra.GetComponent<AudioSource>().clip = sonido;
		}
	}

	// Cargamos las imagenes por medio del abecedario y la posicion
	private void CargarImagenes(PanelData panel, int index)
	{
		string letra = panel.letra.ToUpper();
		// The alphabet string includes Ñ. For "A" the position is 0, so the other pictures come
		// from panels 1 to 4.
		int posicion = paneles.IndexOf(letra);

		// cargamos la imagen y correcta
		imagenCorrecta = obtenerImagen(palabra.palabra);

		// This is a permutation of 0 to 3 over a list of five images. Index 0, the correct image,
		// is always shown. The last image, from position + 4, never is.
		int[] randomImagenes = getRandomOrden(4);
		 
		// Cargamos las otras 4 imagenes 
		List<Sprite> imagenesRandom = new List<Sprite>();
		imagenesRandom.Add (imagenCorrecta);

		// Each extra picture uses the same word index in one of the next four panels.
		for(int i = 1; i <= 4; i++)
		{
			imagenesRandom.Add(obtenerImagen(getPalabra(i + posicion, index)));
		}

		for(int i = 1; i <= 4; i++)
		{
			Transform foto = aprende.transform.FindChild(GameConstants.FICHA_IMAGEN + "_" + i);
			// Cargamos la imagen
			foto.FindChild("Vibracion").GetComponent<Image>().sprite = imagenesRandom[randomImagenes[i-1]];
		}
	}
		
	/// <summary>
	/// Wraps once past the panel limit. In lite, 5 + 4 = 9 becomes panel 2. The index must stay
	/// below twice maxRandomPanel.
	/// </summary>
	private string getPalabra(int index, int wordIndex)
	{
		if(index >= maxRandomPanel)
		{
			index -= maxRandomPanel;
		}

		return dataCtrll.paneles[index].palabras[wordIndex].palabra;
	}

	// Obtenemos una imagen de un array en su posicion
	private Sprite obtenerImagen (string palabra)
	{
		// Returns null when no sprite has that name.
		return sprites.ToList().Find(s => s.name.ToUpper() == palabra.ToUpper());
	}
		
	// Obtenemos los indices en orden al azar
	private int[] getRandomOrden(int size)
	{
		// A new, time-seeded generator is created per call. The shuffle sorts the indices by
		// random keys.
		System.Random rnd = new System.Random();

		return Enumerable.Range(0, size).OrderBy(c => rnd.Next()).ToArray();
	}

	// metodo para verificar el boton seleccionado sea el correcto o incorrecto
	public void CheckImagenCorrecta()
	{
		// Relies on the button that was clicked still being the selected object.
		GameObject seleccionBtn = EventSystem.current.currentSelectedGameObject;

		Image foto = seleccionBtn.transform.FindChild("Vibracion").GetComponent<Image>();
		// The check compares sprite names. A distractor with the correct word's name also counts
		// as correct.
		if(foto.sprite.name.Equals(imagenCorrecta.name))
		{
			endGamePanel.SetActive(true);
		}
		else
		{
			foto.GetComponent<Animator>().SetTrigger(GameConstants.TG_ERROR);
			errorSound.Play();
		}
	}
}
