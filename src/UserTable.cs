/*
 * Serializable records of a table's id, type, buy-in range and player count, and of a group
 * level's member and diamond counts.
 */
using System;

[Serializable]
public class UserTable
{
	public string tableid;
	public string tabletype;
	public int tableminbuy;
	public int tablemaxbuy;
	public int PlayerCount;

}

[Serializable]
public class GROUPLEVEL
{
	public int Member;
	public int Diamonds;
}
