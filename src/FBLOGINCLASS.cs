/*
 * Serializable shape that JsonUtility fills from the raw login result; each field is matched to
 * the JSON key with the same name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class FBLOGINCLASS  {
    public string permissions;
    public List<string> granted_permissions;
    public List<object> declined_permissions;
    public string expiration_timestamp;
    public string access_token;
    public string user_id;
    public string last_refresh;
    public string callback_id;
}
