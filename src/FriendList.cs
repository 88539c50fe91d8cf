/*
 * Holds a name, an id, a photourl string and a texture for one friend.
 */
using UnityEngine;

public class FriendList {
	public string Name;
	public string Friendid;
	public string photourl;
	public Texture2D ProfilePic;
} 
