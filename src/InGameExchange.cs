/*
 * Runs a room counter panel with two tabs. The exchange tab lists room members, each with an input
 * for a chip amount. The records tab shows the counter history. Each tab loads by posting the
 * stored auth token and the open room id to a server endpoint, then parses the JSON reply. The
 * rows come from a pooled list: existing rows are reused, prefabs are instantiated when more are
 * needed, and leftover rows are hidden. Action_Give_Take posts the entered amounts with a type
 * string and, on status 1, reloads the exchange tab so the chip counts refresh.
 */
using UnityEngine;
using System.Collections;
using ANMiniJSON;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


#pragma warning disable CS0168 // Variable is declared but never used

/// <summary>
/// In game exchange.
/// </summary>
public class InGameExchange : MonoBehaviour {


	[Space (10f)]
	[Header ("Convert")]

	public GameObject CountertUI;
	public GameObject ExchangeUI;
	public  GameObject RecordsUI;
	public GameObject PrefabExchange;
	public GameObject PrefabRecords;
	public GameObject ExchangeParent;
	public GameObject RecordstParent;
	public Button BtnRecords;
	public Button BtnExchange;
	public Text txtroomCurrentChips;
	/// <summary>
	/// Row pool for the exchange tab. Rows added by ExchangeOpenProcess are only hidden, never
	/// removed, so Count can be larger than the current member count.
	/// </summary>
	public List<GChipsOP> listoftakegive;
	/// <summary>
	/// Row pool for the records tab, grown and hidden the same way as listoftakegive.
	/// </summary>
	public List<GRecords> listofrecords;
	public Text txtExchangeinfo;


	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {

	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// Actions the counter open.
	/// </summary>
	public void Action_Counter_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		// The panel opens through the exchange load. CountertUI becomes active only when that
		// request returns status 1.
		Action_Exchange_Open ();

	}

	/// <summary>
	/// Actions the counter close.
	/// </summary>
	public void Action_Counter_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		CountertUI.SetActive (false);
	}

	/// <summary>
	/// Actions the exchange open.
	/// </summary>
	public void Action_Exchange_Open()
	{

		SoundManager.Instance.PlayTapSound ();


		// Both buttons get the exchange button's RGB and differ only in alpha: records is dimmed
		// to 0.5 and exchange is set to 1 to mark the active tab.
		Color col = BtnExchange.image.color;
		col.a = 0.5f;
		BtnRecords.image.color = col;
		col.a = 1f;
		BtnExchange.image.color = col;


		StartCoroutine (ExchangeOpenProcess ());


	}
	/// <summary>
	/// Actions the records open.
	/// </summary>
	public void Action_Records_Open()
	{
		SoundManager.Instance.PlayTapSound ();

		// Mirror of the exchange tab highlight: exchange is dimmed and records is set to full
		// alpha.
		Color col = BtnRecords.image.color;
		col.a = 0.5f;
		BtnExchange.image.color = col;
		col.a = 1f;
		BtnRecords.image.color = col;


		StartCoroutine (RecordsOpenProcess ());
	}

	/// <summary>
	/// Loads the counter records and shows them.
	/// </summary>
	/// <returns>The open process.</returns>
	IEnumerator RecordsOpenProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", LevelScreen.myOpenRoomID);
			
		WWW www = new WWW (GameConstant.APIURL + "get_counter_history", form);
		yield return www;

		Debug.Log (www.text);

		// A reply counts only if the body is non-empty and there is no error. Otherwise the hud is
		// hidden through HudHideFailed.
		if (www.text != null && www.text != string.Empty && www.error == null) {
			var mDictionary = Json.Deserialize (www.text) as Dictionary<string, object>;
			// Only status 1 refreshes the list. Any other value just hides the hud and leaves the
			// panels as they were.
			int status= int.Parse(mDictionary["status"].ToString());
			if(status == 1)
			{
				List<object> counter= (List<object>)mDictionary["records"];
				Debug.Log("records.Count :"+counter.Count);
				if(counter.Count > 0)
				{
					int i = 0;
					int no = 0; 
					// no is the smaller of the record count and the pool size. With 5 records and
					// 3 rows, 3 rows are filled, 2 are instantiated and none are hidden. With 2
					// records and 3 rows, 2 are filled and the row at index 2 is hidden.
					if(counter.Count < listofrecords.Count)
					{
						no = counter.Count;
					}
					else
					{
						no = listofrecords.Count;
					}
					for(i=0; i<no; i++)
					{
										
						Dictionary<string, object> member=(Dictionary<string, object>)counter[i];

						listofrecords[i].Parent.SetActive(true);
						listofrecords[i].txtno.text = (i+1).ToString();
						listofrecords[i].txtname.text = member["name"].ToString();
						listofrecords[i].txtchips.text = member["chips"].ToString();
						listofrecords[i].txttransStatus.text = member["type"].ToString();
						// hh is the 12-hour field, and the format has no AM/PM marker.
						listofrecords[i].txtdate.text = member["timestamp"].ToString().FromUnixTime().ToString("dd/MM/yyyy hh:mm:ss");


					}

					for(;i<counter.Count; i++)
					{
						GameObject tempObj = Instantiate(PrefabRecords);
						tempObj.transform.SetParent(RecordstParent.transform);
						// SetParent keeps the world transform by default, so the local scale is
						// reset to one after parenting.
						tempObj.transform.localScale = Vector3.one;
						tempObj.SetActive(true);

						GRecords records = tempObj.GetComponent<GRecords>();
						// This loop only runs once every pooled row has been used, so i equals the
						// list Count before Add. The new row is therefore found at
						// listofrecords[i].
						listofrecords.Add(records);
						Dictionary<string, object> member=(Dictionary<string, object>)counter[i];
						listofrecords[i].txtno.text = (i+1).ToString();
						listofrecords[i].txtname.text = member["name"].ToString();
						listofrecords[i].txtchips.text = member["chips"].ToString();
						listofrecords[i].txttransStatus.text = member["type"].ToString();
						listofrecords[i].txtdate.text = member["timestamp"].ToString().FromUnixTime().ToString("dd/MM/yyyy hh:mm:ss");

					}

					// Hides the pooled rows beyond the record count, left over from an earlier,
					// longer load.
					for(;i< listofrecords.Count;i++)
					{
						listofrecords[i].Parent.SetActive(false);
					}

				}
				else
				{
					for (int j = 0; j < listofrecords.Count; j++) {
						listofrecords [j].Parent.SetActive (false);
					}
				}

				// Switches to the records tab. CountertUI itself is not changed here.
				RecordsUI.SetActive (true);
				ExchangeUI.SetActive (false);
				OBTATIAHud.Instance.HudHide ();


			}
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}
		}
		else
		{
			OBTATIAHud.Instance.HudHideFailed ();
		}
	}
	/// <summary>
	/// Sets the chip records.
	/// </summary>
	/// <param name="records">Records.</param>
	/// <param name="member">Member.</param>
	void SetChipRecords(GRecords records, Dictionary<string, object> member)
	{
	}

	/// <summary>
	/// Uns theix timestamp to date time.
	/// </summary>
	/// <returns>Theix timestamp to date time.</returns>
	/// <param name="unixTime">Unix time.</param>
	public DateTime UnixTimestampToDateTime( long unixTime )
	{
		// The input is read as milliseconds. Integer division drops the sub-second part before
		// converting to 100 ns ticks. For example, 1500 becomes 1 s, which is 10,000,000 ticks, or
		// 1970-01-01 00:00:01 UTC.
		DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			long ticks = unixTime / 1000L * 10000000L;
		DateTime convertedTime = new DateTime(epoch.Ticks + ticks, DateTimeKind.Utc);
			return convertedTime;
	}

	/// <summary>
	/// Exchanges the open process.
	/// </summary>
	/// <returns>The open process.</returns>
	IEnumerator ExchangeOpenProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", LevelScreen.myOpenRoomID);

		WWW www = new WWW (GameConstant.APIURL + "get_room_members_list", form);
		yield return www;

		Debug.Log (www.text);

		if (www.text != null && www.text != string.Empty && www.error == null) {
			var mDictionary = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status= int.Parse(mDictionary["status"].ToString());
			if(status == 1)
			{
				List<object> members= (List<object>)mDictionary["members"];
				Debug.Log("members.Count :"+members.Count);
				// The room total is shown even when the member list is empty.
				txtroomCurrentChips.text = mDictionary["roomChips"].ToString ();
				if(members.Count > 0)
				{
					int i = 0;
					int no = 0; 
					if(members.Count < listoftakegive.Count)
					{
						no = members.Count;
					}
					else
					{
						no = listoftakegive.Count;
					}
					for(i=0; i<no; i++)
					{
									
						Dictionary<string, object> member=(Dictionary<string, object>)members[i];

						// The member id is kept on the row so GiveChipsProcess can send it back.
						// The input is cleared so an old amount is not resubmitted after a reload.
						listoftakegive[i].id  = member["id"].ToString();
						listoftakegive[i].txtno.text  = (i+1).ToString();
						listoftakegive[i].txtname.text	= 	member["name"].ToString();
						listoftakegive[i].txtavailablechips.text 	= 	member["chips"].ToString();
						listoftakegive[i].givetakechips.text  = string.Empty;
						listoftakegive [i].Parent.SetActive (true);

					}

					for(;i<members.Count; i++)
					{
						GameObject tempObj = Instantiate(PrefabExchange);
						tempObj.transform.SetParent(ExchangeParent.transform);
						tempObj.transform.localScale = Vector3.one;
						tempObj.SetActive(true);

						GChipsOP exchange = tempObj.GetComponent<GChipsOP>();
						listoftakegive.Add(exchange);
						Dictionary<string, object> member=(Dictionary<string, object>)members[i];

						listoftakegive[i].id  = member["id"].ToString();
						listoftakegive[i].txtno.text  = (i+1).ToString();
						listoftakegive[i].txtname.text	= 	member["name"].ToString();
						listoftakegive[i].txtavailablechips.text 	= 	member["chips"].ToString();
						listoftakegive[i].givetakechips.text  = string.Empty;

					}

					for(;i< listoftakegive.Count;i++)
					{
						listoftakegive[i].Parent.SetActive(false);
					}

				}
				else
				{
					for (int j = 0; j < listoftakegive.Count; j++) {
						listoftakegive [j].Parent.SetActive (false);
					}
				}

				RecordsUI.SetActive (false);
				ExchangeUI.SetActive (true);
				// This is the point where the whole counter panel appears, and only after a
				// successful member load.
				CountertUI.SetActive (true);
				OBTATIAHud.Instance.HudHide ();
			}
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}
		}
		else
		{
			OBTATIAHud.Instance.HudHideFailed ();
		}


	}

	/// <summary>
	/// Actions the give take.
	/// </summary>
	/// <param name="type">Type.</param>
	public void Action_Give_Take(string type)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GiveChipsProcess (type));
	}

	/// <summary>
	/// Gives the chips process.
	/// </summary>
	/// <returns>The chips process.</returns>
	/// <param name="type">Type.</param>
	IEnumerator GiveChipsProcess(string type)
	{
		
		// Collects the active rows whose input parses to an int of zero or more. Each amount is
		// sent as its raw text. For example, inputs "50", "" and "0" give two entries, with
		// amounts "50" and "0".
		List<Dictionary<string,object>> objs = new List<Dictionary<string,object>> ();
		for(int i=0;i< listoftakegive.Count; i++)
		{
			if (listoftakegive [i].Parent.activeSelf && listoftakegive [i].givetakechips.text != null && listoftakegive [i].givetakechips.text != string.Empty && int.Parse(listoftakegive [i].givetakechips.text) >= 0) {
				Dictionary<string,object> obj = new Dictionary<string, object>();
				obj.Add("id",listoftakegive [i].id);
				obj.Add("amount",listoftakegive [i].givetakechips.text);
				objs.Add (obj);
			}
		}
		Debug.Log (Json.Serialize (objs));
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", LevelScreen.myOpenRoomID);
		// The array is posted even when it is empty, in which case it serializes as "[]".
		form.AddField ("members", Json.Serialize (objs));
		// type is passed through unchanged from the caller of Action_Give_Take.
		form.AddField ("type", type);

		WWW www = new WWW (GameConstant.APIURL +"update_counter", form);
		yield return www;

		Debug.Log (www.text);

		if (www.text != null && www.text != string.Empty && www.error == null) {
			var mDictionary = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status= int.Parse(mDictionary["status"].ToString());
			if(status == 1)
			{
				// The hud stays up here; the reloaded ExchangeOpenProcess hides it when its own
				// request finishes.
				StartCoroutine (ExchangeOpenProcess ());
				txtExchangeinfo.text = mDictionary["message"].ToString();
			}
			else
			{
				txtExchangeinfo.text = mDictionary["message"].ToString();
				OBTATIAHud.Instance.HudHide ();
			}
		}
		else
		{
			OBTATIAHud.Instance.HudHideFailed ();
		}

		yield return null;
	}
}
