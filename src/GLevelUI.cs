using UnityEngine;
using UnityEngine.UI;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// G level U.
/// </summary>
[System.Serializable]
public class GLevelUI : MonoBehaviour {
		/// <summary>
		/// Labels and buy button for one level row; public so Unity serializes and links them.
		/// </summary>
		public Text txtLevelno;
		public Text txtmembers;
		public Text txtvalidity;
		public Text txtdiamonds;
		public Button btnBuy;

		// Use this for initialization
		void Start () { 

		}

		// Update is called once per frame
		void Update () {
		}
	}
