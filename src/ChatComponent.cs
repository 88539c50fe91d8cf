using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the table's chat history for a message from another player: the sender's name and
/// the message (TeenPatiNode fills both on a copy of its ChatOtherPrefab).
/// </summary>
public class ChatComponent : MonoBehaviour
{
    public Text txtname;
    public Text txtmsg;
}
