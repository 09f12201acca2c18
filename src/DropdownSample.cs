/*
 * On a button click, writes both dropdowns' selected indices to the label, or an error when the
 * placeholder dropdown's value is -1 or lower.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;

    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked before both indices are written.
        if (dropdownWithPlaceholder.value > -1)
        {
            text.text = "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value;
        }
        else
        {
            text.text = "Error: Please make a selection";
        }
    }
}
