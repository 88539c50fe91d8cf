/*
 * Serializable group of a name, a Staus flag and a UI Image.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class Locations {
	public string name;
	public bool Staus;
	public Image StatusImage;
} 
