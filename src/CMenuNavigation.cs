using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Gamepad focus for a menu: its default object, or the alternative when the default is hidden.
/// </summary>
public class CMenuNavigation : MonoBehaviour
{
    public GameObject _defaultObject;

    public GameObject _altObject;

    /// <summary>
    /// A disconnected gamepad is still listed, with an empty name.
    /// </summary>
    public static bool isConnectedJoystick()
    {
        foreach (var joystickName in Input.GetJoystickNames()) {
            if (!string.IsNullOrEmpty(joystickName)) {
                return true;
            }
        }
        return false;
    }

    public void SelectDefaultObject()
    {
        EventSystem.current.SetSelectedGameObject(_defaultObject);
    }

    public void SelectAltObject()
    {
        EventSystem.current.SetSelectedGameObject(_altObject);
    }
}
