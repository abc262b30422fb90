/*
 * Serializable root of the game data: the list of letter panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameData
{
	[SerializeField]
	public List<PanelData> paneles; 
}
