using System;
using System.Collections.Generic;
using UnityEngine;

// Almacena los datos del juego
public class DataController : MonoBehaviour 
{
	// Los 27 paneles
	public List<PanelData> paneles;
	// Source del archivo
	public TextAsset dataFile;
	// letra actual
	public int indiceLetra;

	/// <summary>
	/// The data is loaded in Awake. The controllers read paneles only from Start onward.
	/// </summary>
	private void Awake()
	{
		LoadGameData();
	}

	// Metodo we vamos a utilizar para traer un panel de forma random
	public PanelData GetRandomPanelData(int maxRandom)
	{
		// The upper bound is exclusive: 0 to maxRandom - 1.
		int rndPanel = UnityEngine.Random.Range(0, maxRandom);

		return paneles[rndPanel];
	}

	public PanelData GetPanelData(int index)
	{
		return paneles[index];
	}

	// Para cargar los datos del archivo
	private void LoadGameData()
	{
		// si el archivo es distinto de null.
		if(dataFile)
		{
			string dataAsJson = dataFile.text;

			// JsonUtility fills only serializable fields whose names match the JSON keys.
			GameData loadedData = JsonUtility.FromJson<GameData>(dataAsJson);

			paneles = loadedData.paneles;
		}
		else
		{
			// If no file is set, paneles keeps whatever the inspector serialized.
			Debug.Log("No existe la imagen." );
		}
	}
}
