/*
 * Serializable shapes for a money-management reply: MoneyManage wraps string status fields and a
 * Dataconversation holding two lists of chips and money pairs, one list for each conversion
 * direction.
 */
using System.Collections.Generic;
using System;

namespace MoneyClasses {
[Serializable]
public class ChipsToMoney	{
		public int chips;
		public int money;
	}
	[Serializable]
public class MoneyToChip	{
		public int chips;
		public int money;
	}
	[Serializable]
public class Dataconversation	{
		public List<ChipsToMoney> chipsToMoney;
		public List<MoneyToChip> moneyToChips;
	}
	[Serializable]
public class MoneyManage	{
		public string status;
		public string message;
		public string message_code;
		public Dataconversation dataconversation;
	}
	[Serializable]
public class Datachipstomoney	{
		public int chips;
		public int money;
	}
}
