/*
 * Serializable panel: one alphabet letter and the words shown with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PanelData
{
	[SerializeField]
	public string letra;
	[SerializeField]
    public List<PalabraData> palabras;
}
