/*
 * Lets the Tab key move UI focus from the selected control to the selectable below it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TabNext : MonoBehaviour {

    EventSystem system;
    // Use this for initialization
    void Start()
    {
        system = EventSystem.current;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject != null)
        {
            // The selected object must have a Selectable component. The next field is its downward
            // navigation neighbour, so the tab order follows the UI navigation setup.
            Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

            if (next != null)
            {


                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                    inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret

                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }

        }
    }

}
