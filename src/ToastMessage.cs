using UnityEngine;

/// <summary>
/// Shows one short message at a time over the app, the way an Android toast does, for a few
/// seconds. It lives on its own persistent object, made the first time Instance is asked for.
/// </summary>
public class ToastMessage : MonoBehaviour
{
    private static ToastMessage instance;
    public static ToastMessage Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("ToastMessage");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<ToastMessage>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Seconds a message stays up (an Android short toast).
    /// </summary>
    public float Duration = 2f;
    /// <summary>
    /// The message on screen, or null when none is.
    /// </summary>
    public string Message;
    private float timeLeft;

    /// <summary>
    /// Called once at start (PushManager.Awake), so that no message is left over.
    /// </summary>
    public void Init()
    {
        Message = null;
        timeLeft = 0;
    }

    /// <summary>
    /// A new message replaces the one on screen.
    /// </summary>
    public void Show(string msg)
    {
        Message = msg;
        timeLeft = Duration;
        Debug.Log("toast: " + msg);
    }

    void Update()
    {
        if (Message == null)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            Message = null;
        }
    }
}
