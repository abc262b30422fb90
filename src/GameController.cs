using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;

// Componente que incluye la logica de juego
public class GameController : MonoBehaviour 
{
	/// <summary>
	/// Played on every wrong tile, together with the tile's error trigger.
	/// </summary>
	public AudioSource errorSound;
	private DataController dataCtrll;
	// limita el juego a la letra G
	private string v = GameConstants.VERSION_APP_LITE;
	// para limitar las randomizaciones a la version FULL
	private int maxRandomPanel;
	// limita el numero de palabras a seleccionar. Para la version lite solo 7
	private int maxRandomPalabras = 7;
	// Indice de la letra que estamos buscando
	private int indexLetra;
	// palabra a utilizar
	private PalabraData palabra;
	private Sprite[] sprites;
	private AudioClip[] palabrasSonido;
	private GameObject fichaImagen;
	private GameObject fichaBtn;
	private GameObject huecosPalabras;
	private GameObject huecoLetras;
	private GameObject endGamePanel;
	// declaramos las letras desconocidas
	List<GameObject> letrasIncognita = new List<GameObject>();
	private PanelData activePanel;

	/// <summary>
	/// EndGame must be active in the scene when this runs, because Find skips inactive objects.
	/// </summary>
	private void Awake()
	{
		fichaBtn = GameObject.Find(GameConstants.FICHA_BOTON);
		fichaImagen = GameObject.Find(GameConstants.FICHA_IMAGEN);
		huecosPalabras = GameObject.Find(GameConstants.HUECOS_PALABRA);
		huecoLetras = GameObject.Find(GameConstants.HUECOS_LETRAS);
		// Cargamos los datos
		dataCtrll = GameObject.Find(GameConstants.DATA_CONTROLLER).GetComponent<DataController>();
		endGamePanel = GameObject.Find(GameConstants.END_GAME_PANEL);
		endGamePanel.SetActive(false);

		// dependiendo de la version activa el dismunto de data
		if(GameConstants.VERSION_APP_LITE.Equals(v))
		{
			// Lite uses seven letter panels, and the full version uses 26.
			maxRandomPanel = 7;
		}
		else
		{
			maxRandomPanel = 26;
		}


		// Cargamos las imagenes
		sprites = Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "Abecedario1");

		sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "Abecedario2")).ToArray();
		sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "Abecedario3")).ToArray();
		sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "AbecedarioIngles1")).ToArray();

		// cargamos los sonidos de las palabras
		palabrasSonido = Resources.LoadAll<AudioClip>(GameConstants.PALABRAS_PATH);
	}

	// Para iniciar el juego reiniciamos el panel activo y configuramos los paneles de juego
	void Start()
	{
		activePanel = null;
		SetCargarPanelJuega();
	}

	// Verificamos que cada palabra tenga una imagen y un sonido
	private void CheckearImagenesYSonidos()
	{
		// This only writes to the log. It reports words with no image or sound, or with more than
		// one match.
		List<PanelData> listaPaneles = dataCtrll.paneles;
		List<Sprite> imagenes;
		List<AudioClip> sonidos;
		foreach(PanelData panel in listaPaneles)
		{
			foreach(PalabraData p in panel.palabras)
			{
				string nombre = p.palabra;
				imagenes = sprites.ToList().FindAll(s => s.name.ToUpper() == nombre.ToUpper());
				sonidos = palabrasSonido.ToList().FindAll(s => s.name.ToUpper() == nombre.ToUpper());

				if(imagenes == null || imagenes.Count == 0)
				{
					Debug.Log("No tenemos la imagen de la palabra:" + nombre);
				}
				else if(imagenes.Count > 1)
				{
					Debug.Log("Hay mas de una imagen para la palabra:" + nombre);
				}

				if(sonidos == null || sonidos.Count == 0)
				{
					Debug.Log("No tenemos el sonido de la palabra:" + nombre);
				}
				else if(sonidos.Count > 1)
				{
					Debug.Log("Hay mas de un sonido para la palabra:" + nombre);
				}
			}
		}
	}
		
	// Metodo para crear el juego, aqui es cuando se cargan las randomizaciones
	public void SetCargarPanelJuega()
	{
		// All ten slots in both containers are cleared before the new word fills some of them.
		// Otherwise letters from a longer earlier word would remain.
		HideAll();
		Clean();

		// solo reinicio los valores iniciales cuando no tengo un valor activo para panel, es decir cuano aparece una nueva palabra
		if(activePanel == null)
		{
			// palabra a escoger
			int indicePalabra = UnityEngine.Random.Range(0, maxRandomPalabras);
			// Vemos que panel elegimos al azar
			activePanel = dataCtrll.GetRandomPanelData(maxRandomPanel);
			// De las palabras cargadas del panel escogemos una al azar
			palabra = activePanel.palabras[indicePalabra];
		}
			
		// Despues de escoger la panatalla con las palabras con las imagenes, hay que escoger una palabra al azar
		string palabraStr = palabra.palabra.ToUpper ();
		// palabraStr is upper-cased. Image and sound lookups ignore case anyway.
		Debug.Log (palabraStr);
		// Cargamos la imagen
		CargarImagen(palabraStr);
		// Cargamos el sonido
		SetearSonido(palabraStr);
		// Cargamos los espacios de las palabras
		ActivarEspacios(palabra.letras);
	}

	// limpiamos el juego antes de cada juego
	private void Clean()
	{
		// reiniciamos el indice de las letras
		indexLetra = 0;
		// Limpiamos la los huecos
		letrasIncognita = new List<GameObject>();
	}

	// Ocultamos las letras de c/huecos palabras y huecos letra
	private void HideAll()
	{
		// Both containers need children numbered 1 to 10. A missing child makes FindChild return
		// null here.
		for(int i = 1; i <= GameConstants.MAX_LETRAS_PALABRA; i++)
		{
			// ocultamos los huecos de las letras
			Transform hueco = huecoLetras.transform.FindChild(GameConstants.ESPACIO_LETRAS + i);
			// ocultamos el texto y el botton
			hueco.GetComponentInChildren<Text>().text = string.Empty;
			hueco.gameObject.SetActive(false);

			// Ocultamos las letras de la palabra
			hueco = huecosPalabras.transform.FindChild(GameConstants.LETRA_INCOGNITA + i);
			hueco.GetComponent<Text>().text = string.Empty;
			hueco.gameObject.SetActive(false);
		}
	}

	// Para el sonido
	private void SetearSonido(string palabra)
	{
		AudioClip sonido = palabrasSonido.ToList().Find(s => s.name.ToUpper() == palabra.ToUpper());
		// If no clip is found, the button keeps the previous word's clip.
		if(sonido)
		{
			fichaBtn.GetComponent<AudioSource>().clip = sonido;
		}
	}

	// Para cargar la imagen
	private void CargarImagen(string palabra)
	{
		Sprite s =  obtenerImagen(palabra);
		Debug.Log(s);

		// If no sprite is found, the old picture stays.
		if(s)
		{
			fichaImagen.GetComponent<Image>().sprite = s;
			Debug.Log("dentro del if y imagen cargada.");
		}
	}

	// Obtenemos la imagen
	private Sprite obtenerImagen(string palabra)
	{
		Debug.Log("obtenerimagen: " + palabra);
		return sprites.ToList().Find(s => s.name.ToUpper() == palabra.ToUpper());
	}

	// Activamos los espacios de letras,  tenemos que medir la palabra
	private void ActivarEspacios(string[] letras)
	{
		// obtenemos el contenedor de los huecos palabras
		if(huecosPalabras)
		{
			// primero contamos cuantos caracteres tenemos
			int numeroLetras = letras.Count();
			// obtener el espacio de 1-10
			Transform hueco;
			// The tap tiles get the letters in shuffled order, while the answer slots stay in word
			// order. For example, "CASA" could show the tiles A S C A.
			int[] randomOrden = getRandomOrden(numeroLetras);
			// Only ten slots exist, so a word can have at most ten letters.
			for(int i = 1; i <= numeroLetras; i++)
			{
				//recuperamos el objeto
				hueco = huecosPalabras.transform.FindChild(GameConstants.LETRA_INCOGNITA + i);
				// Activamos el objeto
				hueco.gameObject.SetActive(true);

				// ingresamos las letras incognitas a la lista
				letrasIncognita.Add(hueco.gameObject);

				// Activamos las letras
				CargarLetras(letras[randomOrden[i - 1]], i);
			}
		}
	}
		
	// Cargamos las palabras
	private void CargarLetras(string letra, int pos)
	{
		// obtenemos el contenedor de los huecos palabras
		if(huecoLetras)
		{
			// obtenemos el hueco de la letra
			Transform hueco;

			// recuperamos el objeto
			hueco = huecoLetras.transform.FindChild(GameConstants.ESPACIO_LETRAS + pos);
			// Activamos el objeto
			hueco.gameObject.SetActive(true);

			// Cargamos el texto
			Text t = hueco.GetComponentInChildren<Text>();
			// Cargamos la letra en el componente
			t.text = letra;
		}
	}

	// Obtenemos los indices en orden al azar
	private int[] getRandomOrden(int size)
	{
		System.Random rnd = new System.Random();

		// A new, time-seeded generator is created per call. The shuffle sorts the indices by
		// random keys.
		return Enumerable.Range(0, size).OrderBy(c => rnd.Next()).ToArray();
	}
	// Recargamos la palabra
	public void Reload()
	{
		// activePanel is kept, so the same word is rebuilt with its tiles reshuffled.
		SetCargarPanelJuega();
	}

	/// <summary>
	/// Pasamos a una nueva palabra
	/// </summary>
	public void Next ()
	{
		// Para buscar un nuevo sonido tenemos que borrar el elemento que se creo anteriormente.
		activePanel = null;
		// Clearing the panel forces a new random panel and word.
		SetCargarPanelJuega();
	}

	// metodo del botton que evalua si la letra es correcta
	public void clickLetra()
	{
		// obtenemos el click referencia 
		GameObject obj = EventSystem.current.currentSelectedGameObject;
		// junto al click obtenmeos las sus ricursos de Text
		Text texto = obj.GetComponentInChildren<Text>();
		// obtenemos el texto y reemplazamos los espacios en blanco en la izquierdwa y derecha el texto
		string letra = texto.text.Trim().ToUpper();

		// IMPORTANTE SE AGREGA POR EL EDITOR EN LOS EVENTOS
		// debemos verificar que las letra clikeada sea la correcta
		// verificamos que las letra ingresadas sean las correctas

		if(letra.Equals(palabra.letras[indexLetra]))
		{
			// grabamos la letra
			letrasIncognita[indexLetra].GetComponent<Text>().text = texto.text;
			// The position advances only on a correct letter. Repeated letters are accepted in
			// word order.
			indexLetra++;
			// Una vez ingresada la letra ocultamos el botton
			obj.SetActive(false);
			// The end panel appears once every letter has been placed.
			if(indexLetra >= palabra.letras.Length)
			{
				endGamePanel.SetActive(true);
			}
		}
		else
		{
			obj.GetComponentInChildren<Animator>().SetTrigger(GameConstants.TG_ERROR);
			errorSound.Play();
		}
	}
}
