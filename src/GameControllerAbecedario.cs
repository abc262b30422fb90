/*
 * Shows one alphabet panel at a time: a picture for the panel's letter plus seven word cards, each
 * with its picture, its spoken clip and its text with the panel letter in red. Awake loads every
 * sprite sheet and word clip from Resources. Start reads the panel index and letter case that
 * SceneController saved in PlayerPrefs, loads that panel through DataController and sets the arrow
 * buttons. Next, Previous and SelecionarLetraPanel change panelIndex, redraw the panel and reapply
 * the same arrow rules, so the visible arrows are what keep the index within the panels that can
 * be reached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using UnityEngine.SceneManagement;

public class GameControllerAbecedario : MonoBehaviour {

    public AudioSource errorSound;
	public int panelIndex;
    /// <summary>
    /// Letter case for the card text: 1 lowercases it, and any other value keeps upper case. Awake
    /// overwrites it from PlayerPrefs.
    /// </summary>
    public int tipoAbecedario;


	private DataController dataCtrll;
	private int maxRandomPanel;
	private int indexLetra;

	private PalabraData palabra;
	private Sprite[] sprites;
	private AudioClip[] palabrasSonido;

	private GameObject fichaImagen;
	private GameObject fichaBtn;
	private GameObject fichaPrev;
	private GameObject fichaNext;

	private GameObject huecosPalabras;
	private GameObject huecoLetras;
	private GameObject endGamePanel;

	private PanelData activePanel;

    /// <summary>
    /// Version tag compared with the lite constant. It starts as that constant and is not
    /// reassigned here, so the lite limits below apply.
    /// </summary>
    private String v = GameConstants.VERSION_APP_LITE;

    /// <summary>
    /// Number of word cards filled per panel. CargarImagenes reads this many entries from the
    /// panel's word list, so every panel needs at least seven words.
    /// </summary>
    private int maxRandomPalabras = 7;

	private List<GameObject> letrasIncognita = new List<GameObject>();


	#region Set Up
	void Awake(){
		dataCtrll = GameObject.Find (GameConstants.DATA_CONTROLLER).GetComponent<DataController> ();

        tipoAbecedario = PlayerPrefs.GetInt("TipoAbcedario");
        if (GameConstants.VERSION_APP_LITE.Equals(v))
        {
            maxRandomPanel = 7;
        }
        else
        {
            maxRandomPanel = 26;
        }

		// Sheets are concatenated in this order. Lookups use List.Find, so when two sprites share
		// a name, the one from the earlier sheet wins.
		sprites = Resources.LoadAll<Sprite> (GameConstants.SPRITES_PATH+"Abecedario1");
		sprites = sprites.Concat (Resources.LoadAll<Sprite> (GameConstants.SPRITES_PATH + "Abecedario2")).ToArray ();
		sprites = sprites.Concat (Resources.LoadAll<Sprite> (GameConstants.SPRITES_PATH + "Abecedario3")).ToArray ();
        //Abecedario Ingles
        sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "AbecedarioIngles1")).ToArray();
        sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "alphabet-letters-colorful")).ToArray();
        sprites = sprites.Concat(Resources.LoadAll<Sprite>(GameConstants.SPRITES_PATH + "alphabet-letters-colorful2")).ToArray();

		palabrasSonido = Resources.LoadAll<AudioClip> (GameConstants.PALABRAS_PATH);
	}
	// Use this for initialization
	void Start () {
		activePanel = null;
		panelIndex = PlayerPrefs.GetInt("IndiceAbcedario");
		SetCargarPanelAbecedarioMayus (panelIndex);
        CheckearImagenesYSonidos();

        Debug.Log("Panelindex = " + panelIndex);
        fichaPrev = GameObject.Find("ButtonIzq");
        fichaNext = GameObject.Find("ButtonDer");

        // With 26 panels the full range is 0 to 25. In lite, index 6 keeps the left arrow, while
        // index 7 and above hide it.
        if (panelIndex == 0 || (panelIndex >= 7 && GameConstants.VERSION_APP_LITE.Equals(v)))
        {
            fichaPrev.SetActive(false);
        }

        // In lite, index 5 shows the right arrow and index 6 hides it, so Next cannot move past
        // the seventh panel.
        if (panelIndex == 25 || (panelIndex >= 6 && GameConstants.VERSION_APP_LITE.Equals(v)))
        {
            fichaNext.SetActive(false);
        }
	}

    private void CheckearImagenesYSonidos()
    {
        List<PanelData> paneles = dataCtrll.paneles;
        foreach(PanelData panel in paneles)
        {
            foreach(PalabraData palabraData in panel.palabras)
            {
                string palabra = palabraData.palabra;

                // This check ignores case, while obtenerImagen compares names exactly. A sprite
                // found here can therefore still be missing on screen if the case of its name
                // differs.
                List<Sprite> spriteList = sprites.ToList().FindAll(s => s.name.ToUpper() == palabra.ToUpper());
                List<AudioClip> audioClipList = palabrasSonido.ToList().FindAll(s => s.name.ToUpper() == palabra.ToUpper());


                if (spriteList == null || spriteList.Count == 0)
                {
                    Debug.Log("No tenemos la imagen de la palabra:" + palabra);
                }else if (spriteList.Count > 1)
                {
                    Debug.Log("Hay mas de una imagen para la palabra:" + palabra);
                }

                if (audioClipList == null || audioClipList.Count == 0)
                {
                    Debug.Log("No tenemos el sonido de la palabra:" + palabra);
                }
                else if (audioClipList.Count > 1)
                {
                    Debug.Log("Hay mas de un sonido para la palabra:" + palabra);
                }

            }
        }

    }

    public void SetCargarPanelAbecedarioMayus(int index)
    {
        // Loads the panel and redraws it straight away; activePanel keeps the panel last drawn.
        activePanel = dataCtrll.GetPanelData(index);
		CargarImagenes (activePanel);
    }
		
	void Clean(){
		indexLetra = 0;
		letrasIncognita = new List<GameObject> ();
	}

	void HideAll(){
		Text letraText;
		GameObject huecoLetra;

		for (int i = 1; i <= GameConstants.MAX_LETRAS_PALABRA; i++) {
			// esconder las letras clocadas
			huecoLetra = huecoLetras.transform.FindChild (GameConstants.ESPACIO_LETRAS + i).gameObject;
			letraText = huecoLetra.GetComponentInChildren<Text> ();
			letraText.text = string.Empty;
			huecoLetra.SetActive (false);

			// esconder las letras de la incognita
			huecoLetra = huecosPalabras.transform.FindChild (GameConstants.LETRA_INCOGNITA + i).gameObject;
			letraText = huecoLetra.GetComponent<Text> ();
			letraText.text = string.Empty;
			huecoLetra.SetActive (false);
		}
	}

	private void SetearSonido(string palabra){
		AudioClip clip = palabrasSonido.ToList().Find (s => s.name.ToUpper() == palabra.ToUpper()); // ToUpper por si ponemos symbol con pro con la primera en Caps
		if(clip){
			fichaBtn.GetComponent<AudioSource> ().clip = clip;
		}
	}

	private void SetearSonidos(string palabra){
		AudioClip clip = palabrasSonido.ToList().Find (s => s.name.ToUpper() == palabra.ToUpper()); // ToUpper por si ponemos symbol con pro con la primera en Caps
		if(clip){
			fichaBtn.GetComponent<AudioSource> ().clip = clip;
		}
    }

    /// <summary>
    /// Replaces accented a, e, i, o and u, in either case, with the plain upper-case vowel, so
    /// ÁRBOL becomes ARBOL. This lets IndexOf find the panel letter in words where that letter
    /// carries an accent.
    /// </summary>
    public string QuitAccents(string inputString)
    {
        Regex lowera = new Regex("[á|à|ä|â]", RegexOptions.IgnoreCase);
        Regex lowere = new Regex("[é|è|ë|ê]", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);
        Regex loweri = new Regex("[í|ì|ï|î]", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);
        Regex lowero = new Regex("[ó|ò|ö|ô]", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);
        Regex loweru = new Regex("[ú|ù|ü|û]", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);

        inputString = lowera.Replace(inputString, "A");
        inputString = lowere.Replace(inputString, "E");
        inputString = loweri.Replace(inputString, "I");
        inputString = lowero.Replace(inputString, "O");
        inputString = loweru.Replace(inputString, "U");

        return inputString;
    }

    private void CargarImagenes(PanelData panel){
        List<PalabraData> palabrasPanel = panel.palabras;
		string letraAbecedario = panel.letra;

		Sprite sprite;

		// Local lookup of the large letter image; it hides the field of the same name.
		GameObject fichaImagen = GameObject.Find ("Imagen_FichaLetra");

        sprite = obtenerImagen (letraAbecedario);
        Debug.Log(letraAbecedario);
        fichaImagen.GetComponent<Image>().sprite = sprite;
        // Card i uses the objects named Imagen_Ficha, Text_Ficha and Ficha followed by i, together
        // with word i of the panel.
        for (int i = 0; i < maxRandomPalabras; i++){
			fichaImagen = GameObject.Find ("Imagen_Ficha" + i);
           
            PalabraData palabraData = palabrasPanel[i];
            // Sprite and clip names are matched against the upper-case word with its accents kept.
            // The unaccented copy is used only to locate the letter.
            string textoPalabraAcentos = palabraData.palabra.ToUpper();
            var textoPalabra = QuitAccents(palabraData.palabra.ToUpper());

            var texto = GameObject.Find("Text_Ficha" + i);
            var fichaBtn = GameObject.Find("Ficha" + i);

				// This is an exact-case name match, so sprites must be named in upper case to be
				// found.
				sprite = obtenerImagen (textoPalabraAcentos);
				
			//Audio de imagenes de palabras
                AudioClip clip = palabrasSonido.ToList().Find(s => s.name.ToUpper() == textoPalabraAcentos.ToUpper()); // ToUpper por si ponemos symbol con pro con la primera en Caps
                if (clip)
                {
                    fichaBtn.GetComponent<AudioSource>().clip = clip;
                }
                else
                {
                    // The clip is cleared when none matches, so the card does not keep the
                    // previous panel's sound.
                    fichaBtn.GetComponent<AudioSource>().clip = null;
                }

            if (sprite)
            {
                fichaImagen.GetComponent<Image>().sprite = sprite;

                // This is the first occurrence of the panel letter in the unaccented word. The
                // letter must appear in the word for the Substring calls below to work.
                int indice = textoPalabra.IndexOf(letraAbecedario);

                // Worked case: letter A and word árbol give ÁRBOL and ARBOL, with indice 0. The
                // red letter is Á, and the text becomes <color=#FF0000>Á</color>RBOL.
                var palabraColor = textoPalabraAcentos.Substring(indice, 1);

                string textoPalabraFinal;

                // Añadimos el color Rojo para las Letras.

                if (indice == 0)
                {
                    textoPalabraFinal = "<color=#FF0000>" + palabraColor + "</color>" + textoPalabraAcentos.Substring(indice + 1);
                }
                else
                {
                    // Past the first character the accented character is coloured too.
                    textoPalabraFinal = textoPalabraAcentos.Substring(0, indice) + "<color=#FF0000>" + palabraColor + "</color>" + textoPalabraAcentos.Substring(indice + 1);
                }
                if (tipoAbecedario == 1)
                {
                    // Lowercasing runs after the markup is built, so it applies to the tag text as
                    // well as to the word.
                    textoPalabraFinal = textoPalabraFinal.ToLower();
                }

                texto.GetComponent<Text>().text = textoPalabraFinal;
            }
            else
            {
                Debug.Log("Falta la imagen de :" + textoPalabraAcentos);
                // Without a picture the card is blanked, text included, even if a sound clip was
                // set above.
                fichaImagen.GetComponent<Image>().sprite = null;
                texto.GetComponent<Text>().text = string.Empty;
            }
		}
	}

	private void CargarImagen(string palabra){
		Sprite sprite = obtenerImagen (palabra);
		if (sprite) {
			fichaImagen.GetComponent<Image> ().sprite = sprite;
		}
	}

	private Sprite obtenerImagen(string palabra){
		// Returns the first sprite whose name equals the text exactly, or null when none does.
		return sprites.ToList ().Find (s=>s.name == palabra);
	}

    //Funcion para el onclick del boton que avanza de letra de panel y de abcedario
    public void Next()
    {
        if (GameConstants.VERSION_APP_LITE.Equals(v))
        {
            maxRandomPanel = 7;
        }
        else
        {
            maxRandomPanel = 26;
        }
        Debug.Log("next");
        activePanel = null;
		// The index stays in range because this button is hidden at index 25, or at 6 and above in
		// lite.
		panelIndex ++;
		SetCargarPanelAbecedarioMayus (panelIndex);

        // After a forward move there is always a panel behind, so the left arrow is always shown
        // and only the right arrow depends on the new index.
        if (panelIndex == 25 || (panelIndex >= 6 && GameConstants.VERSION_APP_LITE.Equals(v)))
        {
            fichaNext.SetActive(false);
            fichaPrev.SetActive(true);
        }
        else
        {
            fichaNext.SetActive(true);
            fichaPrev.SetActive(true);
        }
    }

    //Funcion para el onclick del boton que retrocede de letra de panel y de abcedario
    public void Previous()
    {
        Debug.Log("previous");
        activePanel = null;
   		// The index stays at 0 or above because this button is hidden at index 0.
   		panelIndex--;
		SetCargarPanelAbecedarioMayus (panelIndex);

        // After a backward move there is always a panel ahead, so the right arrow is always shown
        // here.
        if (panelIndex == 0 || (panelIndex >= 7 && GameConstants.VERSION_APP_LITE.Equals(v)))
        {
            fichaPrev.SetActive(false);
            fichaNext.SetActive(true);
        }
        else
        {
            fichaPrev.SetActive(true);
            fichaNext.SetActive(true);
        }
    }


    //Funcion para el onclick del boton de la letra de panel en abecedario
    public void SelecionarLetraPanel(int indice)
    {
        activePanel = null;
        // Any index can be chosen here, including ones past the lite limit; in lite, index 7 and
        // above leave both arrows hidden.
        panelIndex = indice;

        SetCargarPanelAbecedarioMayus (indice);

        // The arrows are set as in Start for the chosen index.
        fichaPrev.SetActive(!(indice == 0 || (indice >= 7 && GameConstants.VERSION_APP_LITE.Equals(v))));
        fichaNext.SetActive(!(indice == 25 || (indice >= 6 && GameConstants.VERSION_APP_LITE.Equals(v))));
    }
	#endregion
}
