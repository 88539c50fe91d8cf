// Stand-in for Facebook.Unity.Example.MenuBase, the SDK example menus' base: IMGUI buttons and the last result shown.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        private const float ButtonHeight = 60;
        private float nextButtonY;

        protected string LastResponse { get; set; }

        protected abstract void GetGui();

        protected bool Button(string label)
        {
            bool clicked = GUI.Button(new Rect(10, nextButtonY, Screen.width - 20, ButtonHeight), label);
            nextButtonY += ButtonHeight + 10;
            return clicked;
        }

        protected void HandleResult(IResult result)
        {
            LastResponse = result == null ? "Null Response" : result.Error ?? result.RawResult;
            Debug.Log(LastResponse);
        }

        protected void OnGUI()
        {
            nextButtonY = 10;
            GetGui();
            if (!string.IsNullOrEmpty(LastResponse))
            {
                GUI.Label(new Rect(10, nextButtonY, Screen.width - 20, ButtonHeight), LastResponse, "label");
            }
        }
    }
}
