using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clears the UI selection when this object is disabled.
/// </summary>
public class UI_focus_null : MonoBehaviour
{
    
    void OnDisable()
    {
        // Lets UI_focus pick a fresh default next frame instead of holding a hidden object. At an
        // unload or quit the event system may already be gone, with nothing to clear.
        if (EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
