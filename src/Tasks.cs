/*
 * Serializable record of three strings and a TaskStatus value.
 */
using UnityEngine;
using System;
using System.Threading.Tasks;

[Serializable]
public class Tasks {
	public string Was;
	public string Wo;
	public string Womit;
	public TaskStatus taskStatus;
} 
