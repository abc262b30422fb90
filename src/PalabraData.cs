/*
 * Serializable word entry: the word text and its separate letters.
 */
using System;
using UnityEngine;

[Serializable]
public class PalabraData
{
	[SerializeField]
	public string palabra;
	[SerializeField]
	public string[] letras;
}
