// Stand-in for the ad service: it shows no ad and completes nothing by itself; the example plays
// the service's part by calling the box's CompleteAd or CancelOpen.
using UnityEngine;

public class CAdAdapter
{
    public System.Action OnCompleteAd;
}

public class CAdAdapterSelector : MonoBehaviour
{
    public enum AdAdapterType { Reward }

    public static CAdAdapterSelector Instance;

    void Awake()
    {
        Instance = this;
    }

    public CAdAdapter SelectAdType(AdAdapterType type) { return new CAdAdapter(); }
}

public class CAdConfirmDialog : MonoBehaviour
{
    public static CAdConfirmDialog instance;

    void Awake()
    {
        instance = this;
    }

    public void CloseDialog() { gameObject.SetActive(false); }
}
