using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches panels, menu and scenes, toggles music, and saves the alphabet choice read by the
/// alphabet scene.
/// </summary>
public class SceneController : MonoBehaviour {

	public Camera camara;
    public GameObject activeScene;
	public GameObject UI;
	public GameObject menu;
    private string direccion = "https://play.google.com/store/apps/details?id=com.TelsaRen.Games.Abecedario.Ingles.Completo";
    // Use this for initialization


    void Awake(){
        camara = FindObjectOfType<Camera>();
	}
    void Start () {
		
	}

    //Funcion para mostrar la escena u escenas que deseemos

    public void showScene(GameObject escena)
    {
        showPanel(escena);
    }

	public void showUI(){
		UI.SetActive (true);
		menu.SetActive (false);
	}

	public void hideUI(){
		UI.SetActive (false);
	}

    //Funcion para mostrar panel
    public void showPanel(GameObject panel)
    {
        // Hides the previous panel first; hidePanel tolerates null for the first call.
        hidePanel(activeScene);
		activeScene = panel;
        panel.SetActive(true);
    }

    //Funcion para ocultar panel
    public void hidePanel(GameObject panel)
    {
        if (panel)
        {
            panel.SetActive(false);
        }
    }

	public void showMenu(){
		hidePanel (activeScene);
		hideUI ();
		menu.SetActive (true);
	}

	public void closeMenu(){
		// Does nothing until a panel has been shown, so the menu stays open.
		if (activeScene) {
			showPanel (activeScene);
			showUI ();
		}
	}

	//Para activar la musica de fondo
	public void MusicaCompleta(){
        if (activeScene)
        {
            AudioSource Musica = activeScene.GetComponent<AudioSource>();

            // Toggles: a playing source stops and a stopped one starts, so repeated clicks
            // alternate.
            ActivarAudioSource(Musica);
        }
	}

    //Funcion para activar un AudioSource pasado por parámetro
    public void ActivarAudioSource(AudioSource audio)
    {
        if (audio.isPlaying)
        {
            audio.Stop();
        }
        else
        {
            audio.Play();
        }

    }

    //Funcion para activar el AudioSource del componente que contiene esta función
    public void ActivarAudioSourceComponent()
    {
        AudioSource audio = GetComponent<AudioSource>();

        if (audio.isPlaying)
        {
            audio.Stop();
        }
        else
        {
            audio.Play();
        }

    }


	public void AbrirEscena(string escena){
		SceneManager.LoadScene (escena);
	}

    public void AbrirEscenaInglesLetra()
    {
        SceneManager.LoadScene("escenaIngles");
    }


    //Función que cierra la ventana
    public void CloseGame()
	{
        Application.Quit();
	}

	public void LanzarURL()
	{
        Application.OpenURL(direccion);
	}

	/// <summary>
	/// Key spelt "TipoAbcedario" must match the one read in GameControllerAbecedario.Awake.
	/// </summary>
	public void SetearTipoAbcedario(int tipo){
		PlayerPrefs.SetInt ("TipoAbcedario", tipo);
	}

	/// <summary>
	/// Read by GameControllerAbecedario.Start as the first panel index.
	/// </summary>
	public void SetearIndice(int indice){
		PlayerPrefs.SetInt ("IndiceAbcedario", indice);
	}
}
