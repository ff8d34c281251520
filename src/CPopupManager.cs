using System.Collections.Generic;
using UnityEngine;

public interface IPopup
{
    void CloseByEscKey();

    bool IsCloseable();
}

/// <summary>
/// Keeps the open popups as a stack; the Esc key closes the top one when it is closeable.
/// </summary>
public class CPopupManager : MonoBehaviour
{
    public static CPopupManager instance;

    protected Stack<IPopup> _popups = new Stack<IPopup>();

    void Awake()
    {
        if (instance == null) {
            instance = this;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && _popups.Count > 0) {
            var popup = _popups.Peek();
            if (popup.IsCloseable()) {
                popup.CloseByEscKey();
            }
        }
    }

    public void AddPopup(IPopup popup)
    {
        _popups.Push(popup);
    }

    /// <summary>
    /// Removes the top popup; each popup calls it as it closes.
    /// </summary>
    public void DeletePopup()
    {
        if (_popups.Count > 0) {
            _popups.Pop();
        }
    }
}
