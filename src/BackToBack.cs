/*
 * Draws three buttons along the top-left edge of the screen: back, sound on/off and refresh. Start
 * matches the AudioSource volume and the toggle icon to the shared SoundManager.Sounds flag, then
 * publishes the component as the static instant. The back and refresh buttons set their flags and
 * call GetAPIUpdate, which sends the slot machine's net win minus loss to a balance-update
 * coroutine. Back also copies credits plus note into GameConstant.SILVER, but only when no spin is
 * running.
 */
using UnityEngine;

public class BackToBack : MonoBehaviour
{
    public static BackToBack instant;
    public Texture soundon;
		public Texture soundoff;
    public Texture mainsoundonoff;
    public Texture backbutton;
    public Texture refreshbtn;
    public AudioSource audiox;
    string OnOff="On";
    public bool isrefrash = false;
    public bool isbackmenu = false;

    public int windowWidth = 200;
    public int windowHeight = 200;
    void Start()
    {
        if (!SoundManager.Sounds)
        {
            audiox.volume = 0;
            mainsoundonoff = soundoff;
            SoundManager.Sounds = false;
        }
        else
        {
            audiox.volume = 1;
            SoundManager.Sounds = true;
            mainsoundonoff = soundon;
        }

        // The static instance is assigned in Start, so other scripts that read it before this
        // Start has run get null.
        instant = this;
    }
    void OnGUI()
    {
        // Each button is Screen.width/2*0.2 wide and Screen.height/2*0.15 tall, with the integer
        // halving done first; at 1920x1080 that is 192x81 at x = 0, 192 and 384.
        if (GUI.Button(new Rect(0, 0, Screen.width / 2 * 0.2f, Screen.height / 2 * 0.15f), backbutton))
        {
            isbackmenu = true;
            GetAPIUpdate();
            if (!MxSlotMachine.instant.m_isSpinOn)
            {
                GameConstant.SILVER = MxSlotMachine.instant.m_credits + MxSlotMachine.instant.m_note;
                Debug.Log("BackUpdate");
            }
            else
            {
                Debug.Log("Not Update");
            }
           
        }

        if (GUI.Button(new Rect(Screen.width / 2 * 0.2f, 0, Screen.width / 2 * 0.2f, Screen.height / 2 * 0.15f), mainsoundonoff))
        {
            // The toggle reads the current volume rather than SoundManager.Sounds, and stores the
            // result as 0 or 1 under "SoundOn".
            if (audiox.volume != 0)
            {
                SoundManager.Sounds = false;
                audiox.volume = 0;
                OnOff = "Off";
                PlayerPrefs.SetInt("SoundOn", 0);
                mainsoundonoff = soundoff;
            }
            else
            {
                SoundManager.Sounds = true;
                audiox.volume = 1;
                OnOff = "On";
                PlayerPrefs.SetInt("SoundOn", 1);
                mainsoundonoff = soundon;
            }
        }
        
        if (GUI.Button(new Rect(Screen.width / 2 * 0.4f, 0, Screen.width /2 * 0.2f, Screen.height / 2 * 0.15f), refreshbtn))
        {
            
            isrefrash = true;
            GetAPIUpdate();
            Debug.Log("Refrash");
        }

    }
    public void GetAPIUpdate()
    {
        // The net amount is winaamount minus loseammount; for example, 300 minus 120 gives 180 and
        // logs "Incress", while zero or a negative value logs "Decress". Either way the same value
        // goes to UpdateBalance.
        MxSlotMachine.instant.finalresult = MxSlotMachine.instant.winaamount - MxSlotMachine.instant.loseammount;
        if (MxSlotMachine.instant.finalresult > 0)
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(MxSlotMachine.instant.finalresult));
            Debug.Log("Incress");
        }
        else
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(MxSlotMachine.instant.finalresult));
            Debug.Log("Decress");
        }
    }
    /// <summary>
    /// Repeats GetAPIUpdate's computation and coroutine call step for step.
    /// </summary>
    public void GetAPRefrash()
    {
        MxSlotMachine.instant.finalresult = MxSlotMachine.instant.winaamount - MxSlotMachine.instant.loseammount;
        if (MxSlotMachine.instant.finalresult > 0)
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(MxSlotMachine.instant.finalresult));
            Debug.Log("Incress");
        }
        else
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(MxSlotMachine.instant.finalresult));
            Debug.Log("Decress");
        }
    }
}
