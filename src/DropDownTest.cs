using UnityEngine;
using UnityEngine.UI;
public class DropDownTest : MonoBehaviour
{

    public Dropdown types;

	// Use this for initialization
	void Start ()
    {
        // Clearing first means only the enum-derived entries appear in the list.
        types.options.Clear();

        string[] arr;

        arr = System.Enum.GetNames(typeof(TABLETYPE));

        types.captionText.text = "Select Variation";

        

        // The last two enum names are left out: with five names only the first three become
        // options, and with two or fewer none are added.
        for (int i = 0; i < arr.Length -2; i++)
        {
            Dropdown.OptionData data = new Dropdown.OptionData();

            // For example, "a_b" is shown as "A B".
            data.text = arr[i].Replace("_", " ").ToUpper();

            types.options.Add(data);
        }
    
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
