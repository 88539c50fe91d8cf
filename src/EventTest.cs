/*
 * Attaches a click listener to each listed transform's EventTrigger, which logs that transform's
 * position in the list. Each transform must already carry an EventTrigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTest : MonoBehaviour {

	public List<Transform> myGameObject;

	void Start () {
		int i = 0;
		foreach (var item in myGameObject) {
			Debug.Log (i);
			// The copy gives each listener its own index; capturing i itself would make every
			// listener log the final count.
			int x = i;
			var entry = new EventTrigger.Entry (); 
			entry.eventID = EventTriggerType.PointerClick;
			entry.callback.AddListener((eventData) => { Action_PlayerInfoOpen (x); });
			item.GetComponent<EventTrigger> ().triggers.Add(entry);
			i++;
		}
	}
	void Update () 
	{
		
	}

	public void Action_PlayerInfoOpen(int X)
	{
		Debug.Log (X);
	}
}
