/*
 * Plain data classes with public fields and no behaviour, describing game data: one player's three
 * cards, audio sample buffers, chat lines, a seated user, the room state, winners with hand ranks,
 * server messages and dealer prices. Nesting ties them together: RootObject carries a List<User>,
 * and WinnerList carries lists of Winner and HandRank plus the room name. Most carry
 * [Serializable], which lets Unity's JsonUtility and the Inspector read and write their public
 * fields by field name, so a filled value only lands when the field name matches the source key
 * exactly.
 */
using System;
using System.Collections.Generic;

namespace NodeWork
{
	/// <summary>
	/// This is the only class here without [Serializable], so JsonUtility will not fill it when it
	/// appears as a field of another serialized object.
	/// </summary>
	public class MYCARDS
	{
		public int card0;
		public int card1;
		public int card2;
		//Cards New Changes
		public string HandType;
		public int JokerCard;
	}
	[Serializable]
	public class NetworkSounds
	{
		public float[] samples;
		public int channels;
	}

	[Serializable]
	public class ChatHistory
	{
		public string Sender;
		public string Msg;

	}

	[Serializable]
	public class User
	{
		public string id;
		public string data_id;
		public string name;
		public string profile_pic;
		//New add changes
		public int profile_icon;
		public int chips;
		public int chipWallet;
		public bool sideShow;
		public string status;
		public string state;
		public int invested;
		public bool privacy;
		public int won;
		public bool isAvailable;
		/// <summary>
		/// Both card lists are plain ints, and nothing here ties cardsAfterChange to cards, so
		/// their lengths can differ.
		/// </summary>
		public List<int> cards;
		public List<int> cardsAfterChange;
		public int gamesCompleted;
		public int gamesWon;
		public int totalBusiness;

		public bool host;

		public bool showMyCards;
		//External Object
		public bool sitout;
		public long numeric_id;
		public int blind_move;
		public int seen_move;
	}

	[Serializable]
	public class RootObject
	{
		public string room;

		public List<User> users;

		public int stakeAmount;
		public int currentMove;
		public int potValue;
		public int potCurrent;
		public int maxBlind;
		public int maxMove;
		public int movesCompleted;
		public int blindCompleted;
		public int freeSeats;
		public bool gameStatus;

		public int myPosition;
		public int bootAmount;
		public List<int> hukam;
		public string subType;

		public int actiontime;
		public int tip;
		//external Objects
		public int minBuy;
		public int maxBuy;
		public int maxPlayers;
		public string type;
		public bool paused;
		public int gameCount;
		public int dealerIcon;
		public int deckIcon;
	}
	[Serializable]
	public class Winner
	{
		public int position;
		public int amount;
		public int animation_amount;
		public int winBy;
	}
	[Serializable]
	public class HandRank
	{
		public string name;
		public string id;
		public List<int> cards;
		public int winBy;
		public int amount;
		public bool show;
	}
	[Serializable]
	public class WinnerList
	{
		public List<Winner> winners;
		public List<HandRank> hand_ranks;
		public string room;
	}

    [Serializable]
    public class MessageData
    {
        public int status;
        public string message;
        public string message_code;
        /// <summary>
        /// Extra message values arrive only as strings, so numbers in them have to be parsed by the
        /// reader.
        /// </summary>
        public List<string> message_data;
    }

    [Serializable]
    public class DelearPrices
    {
        public string DlearName;
        public int ChipsPrice;
        public int DiamondPrice;
    }
}
