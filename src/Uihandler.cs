/*
 * Caps the frame rate at 60 and loads scenes by name, or shows the OBTATIAHud hud and then loads
 * scene index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Uihandler : MonoBehaviour {
	void Awake () {
		Application.targetFrameRate = 60;
	}
	public void OpenLevel (string _level)
	{
		SceneManager.LoadScene (_level);
	}

    public void QuitGame ()
	{
		OBTATIAHud.Instance.ShowHud ();
		SceneManager.LoadScene(2);
  
    }
}
