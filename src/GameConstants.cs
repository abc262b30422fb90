using System;

/// <summary>
/// These strings must match the scene object names exactly, including "espcio_".
/// </summary>
public abstract class GameConstants {

	/// <summary>
	/// The controllers compare this value with Equals to choose the panel limit.
	/// </summary>
	public static string VERSION_APP_LITE = "lite";
	// Version completa
	public static string VERSION_APP_FULL = "full";

	// Identificador del contendor de la escena
	public static string CONTENEDOR_ESCENAS = "Escenas";
	// Game Controller
	public static string GAME_CONTROLLER = "GameController";
	// Data controller
	public static string DATA_CONTROLLER = "DataController";

	// Para la ficha donde esta la imagen
	public static string FICHA_IMAGEN = "Ficha_Imagen";
	// Para la ficha donde esta la palabra
	public static string FICHA_PALABRA = "Ficha_Palabra";
	// Para la ficha donde esta el boton
	public static string FICHA_BOTON = "Ficha_Boton";
	// Hueco para las palabras
	public static string HUECOS_PALABRA = "Huecos_Palabra";
	// identificador de la letra incognita
	public static string LETRA_INCOGNITA = "LetraIncognita_";
	// contenedor de las letras 
	public static string HUECOS_LETRAS = "Hueco_Letras";
	// identificador de los letras
	public static string ESPACIO_LETRAS = "espcio_";
	// La letra para agregar
	public static string LETRA = "letra";
	// Identificador aprende
	public static string APRENDE = "Aprende";
	// imagen
	public static string IMAGEN = "Image";

	// Ruta de las imagenes de los juegos
	public static string SPRITES_PATH = "Images/";
	// Ruta de los sonidos de las letras
	public static string LETRAS_PATH = "Sounds/Letras/";
	// ruta de los sonidos de las palabras
	public static string PALABRAS_PATH = "Sounds/Palabras/";

	// Numero maximo de letras
	public static int MAX_LETRAS_PALABRA = 10;
	// animacion error letra
	public static string TG_ERROR = "Error";

	// Contenedor para el panel de fin de juego
	public static string END_GAME_PANEL = "EndGame";
}
