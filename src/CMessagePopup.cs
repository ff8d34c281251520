using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup with one line of text; the Esc key closes it, then its callback runs.
/// </summary>
public class CMessagePopup : MonoBehaviour, IPopup
{
    public static CMessagePopup instance;

    public GameObject _popup;

    public Text _messageText;

    protected System.Action _callback;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        }
    }

    void Start()
    {
        _popup.SetActive(false);
    }

    public void ShowPopup(string message, System.Action callback)
    {
        _messageText.text = message;
        _callback = callback;

        CPopupManager.instance.AddPopup(this);
        _popup.SetActive(true);
    }

    public void CloseByEscKey()
    {
        CPopupManager.instance.DeletePopup();
        _popup.SetActive(false);

        if (_callback != null) {
            _callback.Invoke();
        }
    }

    public bool IsCloseable()
    {
        return true;
    }
}
