using UnityEngine;
using UnityEngine.UI;
using PlatformerPro;

/// <summary>
/// One slot of the bag grid: the item icon shows only once the item is collected, and the mark
/// only while it is equipped.
/// </summary>
public class CBagItem : MonoBehaviour
{
    public Selectable _selectable;

    public GameObject _menuObj;

    public Image _iconImage;

    public GameObject _equippedMark;

    public void Init(string itemId, bool collected, bool equipped)
    {
        _iconImage.sprite = CItemSpriteManager.GetSprite(itemId);
        _iconImage.gameObject.SetActive(collected);
        _equippedMark.SetActive(equipped);
    }

    public void Collected()
    {
        _iconImage.gameObject.SetActive(true);
    }

    public void Equip()
    {
        _equippedMark.SetActive(true);
    }

    public void Unequip()
    {
        _equippedMark.SetActive(false);
    }
}
