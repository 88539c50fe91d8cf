using UnityEngine;

/// <summary>
/// Game constant class to Store And get all Constant value
/// </summary>
public static class GameConstant {
    /// <summary>
    /// The level open
    /// </summary>
    static bool _level;
    /// <summary>
    /// The bet chip on or off
    /// </summary>
    static bool _bet;
    /// <summary>
    /// The alert message on or off
    /// </summary>
    static bool _alert;
    /// <summary>
    /// The picicon.
    /// </summary>
    static int picicon;
    /// <summary>
    /// The playerid.
    /// </summary>
    static int playerid;
    /// <summary>
    /// The langid.
    /// </summary>
    static int langid;
    /// <summary>
    /// The profilepic.
    /// </summary>
    static string profilepic;
    /// <summary>
    /// The user country.
    /// </summary>
    static string country;
   /// <summary>
   /// The userid.
   /// </summary>
   static string userid;
    /// <summary>
    /// The pushid.
    /// </summary>
    static string pushid;
    /// <summary>
    /// The username.
    /// </summary>
    static string username;
    /// <summary>
    /// The groupname.
    /// </summary>
    static string groupname;
    /// <summary>
    /// The groupid.
    /// </summary>
    static int groupid;
    /// <summary>
    /// The grouplevel.
    /// </summary>
    static int grouplevel;
    /// <summary>
    /// The groupicon.
    /// </summary>
    static int groupicon;
    /// <summary>
    /// The gender.
    /// </summary>
    static int gender;
    /// <summary>
    /// The auth_key.
    /// </summary>
    static string auth_key;
    /// <summary>
    /// The wallet.
    /// </summary>
    static float wallet;
    /// <summary>
    /// The game chips.
    /// </summary>
    static int _chips;
    /// <summary>
    /// The game silver.
    /// </summary>
    static int _sliver;
    /// <summary>
    /// The game key.
    /// </summary>
    static string _key;
    /// <summary>
    /// The diamond.
    /// </summary>
    static int _diamond;
    /// <summary>
    /// The emojis.
    /// </summary>
    static int _emojis;
    /// <summary>
    /// The dealer.
    /// </summary>
    static int _dealer;
    /// <summary>
    /// The tipdealer.
    /// </summary>
    static int _tipdealer;
    /// <summary>
    /// The deck.
    /// </summary>
    static int _deck;
    /// <summary>
    /// The virbration
    /// </summary>
    static bool _vibration;
    /// <summary>
    /// The animation.
    /// </summary>
    static bool _animation;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameConstant"/> level.
    /// </summary>
    /// <value><c>true</c> if level; otherwise, <c>false</c>.</value>
    public static bool LEVEL {
        // Any stored non-zero value reads as true, and a missing key also reads as true because
        // the default is 1. The static field only caches the last read.
        get { 
            if(PlayerPrefs.GetInt("_level",1) == 0) {
                _level = false;
            } else {
                _level = true;
            }
            return _level;
        }
        set { 
            // Writes and saves at once. The key string must stay as written, or settings already
            // stored are no longer found.
            if (value) {
                PlayerPrefs.SetInt("_level",1);
                _level = true;
                PlayerPrefs.Save ();
            } else { 
                PlayerPrefs.SetInt("_level",0);
                _level = false;
                PlayerPrefs.Save ();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameConstant"/> bet.
    /// </summary>
    /// <value><c>true</c> if bet; otherwise, <c>false</c>.</value>
    public static bool BET {
        // Same rules as LEVEL: a missing key or any non-zero value reads as true.
        get { 
            if(PlayerPrefs.GetInt("_bet",1) == 0) {
                _bet = false;
            }  else {
                _bet = true;
            }
            return _bet;
        }
        set { 
            if (value) {
                PlayerPrefs.SetInt ("_bet",1);
                _bet = true;
                PlayerPrefs.Save ();
            } else { 
                PlayerPrefs.SetInt("_bet",0);
                _bet = false;
                PlayerPrefs.Save ();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameConstant"/> alert.
    /// </summary>
    /// <value><c>true</c> if alert; otherwise, <c>false</c>.</value>
    public static bool ALERT {
        // Same rules as LEVEL: a missing key or any non-zero value reads as true.
        get { 
            if(PlayerPrefs.GetInt("_alert",1) == 0) {
                _alert = false;
            } else {
                _alert = true;
            }
            return _alert;
        }
        set { 
            if (value) {
                PlayerPrefs.SetInt ("_alert",1);
                _alert = true;
                PlayerPrefs.Save ();
            } else { 
                PlayerPrefs.SetInt("_alert",0);
                _alert = false;
                PlayerPrefs.Save ();
            }
        }
    }

    public const string VERSION = "";

    /// <summary>
    /// Gets or sets the PICICON.
    /// </summary>
    /// <value>The PICICON.</value>
    public static int PICICON {
        // Every read goes back to PlayerPrefs, so the static field is only a copy and is never
        // read on its own.
        get { 
            picicon = PlayerPrefs.GetInt("picicon",0); 
            return picicon;
        }
        // Every setter calls PlayerPrefs.Save, so setting several properties in a row writes the
        // prefs once per property.
        set { picicon = value;
            PlayerPrefs.SetInt("picicon",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the PLAYERID.
    /// </summary>
    /// <value>The PLAYERID.</value>
    public static int PLAYERID {
        get { 
            playerid = PlayerPrefs.GetInt("playerid",0); 
            return playerid;
        }
        set { playerid = value;
            PlayerPrefs.SetInt("playerid",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the LANGID.
    /// </summary>
    /// <value>The LANGID.</value>
    public static int LANGID {
        get { 
            langid = PlayerPrefs.GetInt("langid",0); 
            return langid;
        }
        set { langid = value;
            PlayerPrefs.SetInt("langid",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the PROFILEPIC.
    /// </summary>
    /// <value>The PROFILEPIC.</value>
    public static string PROFILEPIC {
        get { 
            // A missing key yields an empty string, not null.
            profilepic = PlayerPrefs.GetString("profilepic",string.Empty); 
            return profilepic;
        }
        set { profilepic = value;
            PlayerPrefs.SetString("profilepic",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the COUNTRY.
    /// </summary>
    /// <value>The COUNTRY.</value>
    public static string COUNTRY {
        get { 
            country = PlayerPrefs.GetString("country",string.Empty); 
            return country;
        }
        set { country = value;
            PlayerPrefs.SetString("country",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the USERID.
    /// </summary>
    /// <value>The USERID.</value>
    public static string USERID {
        get { 
            userid = PlayerPrefs.GetString("userid",string.Empty); 
            return userid;
        }
        set { userid = value;
            PlayerPrefs.SetString("userid",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the PUSHID.
    /// </summary>
    /// <value>The PUSHID.</value>
    public static string PUSHID {
        get { 
            pushid = PlayerPrefs.GetString("pushid",string.Empty); 
            return pushid;
        }
        set { pushid = value;
            PlayerPrefs.SetString("pushid",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the USERNAME.
    /// </summary>
    /// <value>The USERNAME.</value>
    public static string USERNAME {
        get { 
            username = PlayerPrefs.GetString("username",string.Empty); 
            return username;
        }
        set { username = value;
            PlayerPrefs.SetString("username",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the GROUPNAME.
    /// </summary>
    /// <value>The GROUPNAME.</value>
    public static string GROUPNAME {
        get { 
            groupname = PlayerPrefs.GetString("groupname",string.Empty); 
            return groupname;
        }
        set { groupname = value;
            PlayerPrefs.SetString("groupname",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the GROUPID.
    /// </summary>
    /// <value>The GROUPID.</value>
    public static int GROUPID {
        get { 
            // Unset reads as -1, unlike most ints here which default to 0, so an unset group can
            // be told apart from a stored 0.
            groupid = PlayerPrefs.GetInt("groupid",-1); 
            return groupid;
        }
        set { groupid = value;
            PlayerPrefs.SetInt("groupid",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the GROUPLEVEL.
    /// </summary>
    /// <value>The GROUPLEVEL.</value>
    public static int GROUPLEVEL {
        get { 
            // Unset reads as -1, as with GROUPID.
            grouplevel = PlayerPrefs.GetInt("grouplevel",-1); 
            return grouplevel;
        }
        set { grouplevel = value;
            PlayerPrefs.SetInt("grouplevel",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the GROUPICON.
    /// </summary>
    /// <value>The GROUPICON.</value>
    public static int GROUPICON {
        get { 
            // Unset reads as -1, as with GROUPID.
            groupicon = PlayerPrefs.GetInt("groupicon",-1); 
            return groupicon;
        }
        set { groupicon = value;
            PlayerPrefs.SetInt("groupicon",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the GENDER.
    /// </summary>
    /// <value>The GENDER.</value>
    public static int GENDER {
        get { 
            gender = PlayerPrefs.GetInt("gender",0); 
            return gender;
        }
        set { gender = value;
            PlayerPrefs.SetInt("gender",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the AUTH_KEY.
    /// </summary>
    /// <value>The AUTH_KEY.</value>
    public static string AUTH_KEY {
        get { 
            // The default is null, so unlike the other string properties this returns null when
            // never set. Checking only for an empty string does not catch the unset case.
            auth_key = PlayerPrefs.GetString("auth_key", null); 
            return auth_key;
        }
        set { auth_key = value;
            PlayerPrefs.SetString("auth_key",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the WALLET.
    /// </summary>
    /// <value>The WALLET.</value>
    public static float WALLET {
        get { 
            // Stored as text and parsed on every read. Unset reads "0.0", giving 0. A value of
            // 12.5 is written with ToString and comes back as 12.5.
            wallet = float.Parse(PlayerPrefs.GetString("wallet","0.0")); 
            return wallet;
        }
        set { wallet = value;
            PlayerPrefs.SetString("wallet",value.ToString());
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the CHIPS.
    /// </summary>
    /// <value>The CHIPS.</value>
    public static int CHIPS {
        get { 
            // No clamping here, unlike SILVER, so negative counts are stored and returned as
            // given.
            _chips = PlayerPrefs.GetInt("_chips",0); 
            return _chips;
        }
        set { _chips = value;
            PlayerPrefs.SetInt("_chips",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the SILVER.
    /// </summary>
    /// <value>The SILVER.</value>
    public static int SILVER {
        // Negatives read back as 0. The upper bound is int.MaxValue, so it sets no real limit. The
        // key "_sliver" must keep this spelling to find saved values.
        get { _sliver = Mathf.Clamp(PlayerPrefs.GetInt("_sliver", 0), 0, int.MaxValue); 
            return _sliver;
        }
        // Clamp(value, 0, value) only raises negatives to 0 and leaves other values unchanged: -5
        // becomes 0, 40 stays 40.
        set { _sliver = Mathf.Clamp(value,0,value);
            PlayerPrefs.SetInt("_sliver",Mathf.Clamp(value,0,value));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the KEY.
    /// </summary>
    /// <value>The KEY.</value>
    public static string KEY {
        get { 
            _key = PlayerPrefs.GetString("_key",string.Empty); 
            return _key;
        }
        set { _key = value;
            PlayerPrefs.SetString("_key",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the DIAMOND.
    /// </summary>
    /// <value>The DIAMOND.</value>
    public static int DIAMOND {
        get { 
            _diamond = PlayerPrefs.GetInt("_diamond",0); 
            return _diamond;
        }
        set { _diamond = value;
            PlayerPrefs.SetInt("_diamond",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the EMOJIS.
    /// </summary>
    /// <value>The EMOJIS.</value>
    public static int EMOJIS {
        get { 
            _emojis = PlayerPrefs.GetInt("_emojis",0); 
            return _emojis;
        }
        set { _emojis = value;
            PlayerPrefs.SetInt("_emojis",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the DEALER.
    /// </summary>
    /// <value>The DEALER.</value>
    public static int DEALER {
        get { 
            _dealer = PlayerPrefs.GetInt("_dealer",0); 
            return _dealer;
        }
        set { _dealer = value;
            PlayerPrefs.SetInt("_dealer",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the TIPDEALER.
    /// </summary>
    /// <value>The TIPDEALER.</value>
    public static int TIPDEALER {
        get { 
            _tipdealer = PlayerPrefs.GetInt("_tipdealer",0); 
            return _tipdealer;
        }
        set { _tipdealer = value;
            PlayerPrefs.SetInt("_tipdealer",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets the DECK.
    /// </summary>
    /// <value>The DECK.</value>
    public static int DECK {
        get { 
            _deck = PlayerPrefs.GetInt("_deck",0); 
            return _deck;
        }
        set { _deck = value;
            PlayerPrefs.SetInt("_deck",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameConstant"/> vibration.
    /// </summary>
    /// <value><c>true</c> if vibration; otherwise, <c>false</c>.</value>
    public static bool VIBRATION {
        // Same rules as LEVEL: a missing key or any non-zero value reads as true.
        get { 
            if(PlayerPrefs.GetInt("_vibration",1) == 0) {
                _vibration = false;
            } else {
                _vibration = true;
            }
            return _vibration;
        }
        set { 
            if (value) {
                PlayerPrefs.SetInt ("_vibration",1);
                _vibration = true;
                PlayerPrefs.Save ();
            } else { 
                PlayerPrefs.SetInt("_vibration",0);
                _vibration = false;
                PlayerPrefs.Save ();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameConstant"/> animation.
    /// </summary>
    /// <value><c>true</c> if animation; otherwise, <c>false</c>.</value>
    public static bool ANIMATION {
        // Same rules as LEVEL: a missing key or any non-zero value reads as true.
        get { 
            if(PlayerPrefs.GetInt("_animation",1) == 0) {
                _animation = false;
            } else {
                _animation = true;
            }
            return _animation;
        }
        set { 
            if (value) {
                PlayerPrefs.SetInt ("_animation",1);
                _animation = true;
                PlayerPrefs.Save ();
            } else { 
                PlayerPrefs.SetInt("_animation",0);
                _animation = false;
                PlayerPrefs.Save ();
            }
        }
    }

    //Hands that are best handk in game
    public static System.Collections.Generic.List<int> BestHandCard;
    /// <summary>
    /// Static with no initializer, so this and BestHandCard stay null until some code assigns them.
    /// </summary>
    public static string BestHand;

    //Store The Converstion of Chips
    public static MoneyClasses.Dataconversation MoneyConeversationData;

    /// <summary>
    /// Uses socket.io query parameters that select Engine.IO protocol 4 over the websocket
    /// transport.
    /// </summary>
    public const string SOCKETURL = "ws://203.0.113.10:3001/myapp/socket.io/?EIO=4&transport=websocket";
    /// <summary>
    /// Ends with a slash because endpoint names are appended directly, as in APIURL +
    /// "update_counter".
    /// </summary>
    public const string APIURL = "http://203.0.113.10:3001/";
    public const string APIURL2 = "http://192.168.2.12:4000/api/v1/users/";
    public const string PAYPALURL = "http://payments.example/PayPal/index.php?key=";
}
