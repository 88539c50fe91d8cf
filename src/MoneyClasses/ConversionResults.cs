/*
 * Serializable shapes for server replies to chip and money conversions. Each reply holds an
 * integer status, a message, a message code and a payload object. The money-to-chips payload holds
 * chip and money amounts as integers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MoneyClasses
{
    #region Converted Chips to Money
    [System.Serializable]
    public class ConvertedChipsToMoney
    {
        public int status;
        public string message;
        public string message_code;
        public Datachipstomoney datachipstomoney;
    }
    #endregion

    #region Converted Money to Chips
    [System.Serializable]
    public class Datamoneytochips
    {
        public int chips;
        public int money;
    }

    [System.Serializable]
    public class ConvertedMoneyToChips
    {
        public int status;
        public string message;
        public string message_code;

        public Datamoneytochips datamoneytochips;
    }
    #endregion
}
