using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PlatformerPro;

/// <summary>
/// Builds in code what the game's scene holds, setting the fields that Unity's serializer would
/// set, and plays the player's part: touches, pickups and the status line.
/// </summary>
public class Scene
{
    public ItemManager _itemManager;
    public CharacterHealth _health;
    public Collider2D _playerCollider;
    public Collider2D _rockCollider;
    public ActivationGroup _bagGroup;
    public ActivationGroup[] _equipGroups;
    public CItemBonusBox _bonusBox;
    public CItemTreasureBox _chest;
    public CItemStatUpHp _hpAltar;
    public CItemStatUpSp _spAltar;
    public CItemAcquiredDialog _dialog;
    public GameObject _closeButton;
    public CMessagePopup _messagePopup;
    public CBagItemManager _bagManager;
    public Transform _bagPanel;
    public string[] _bagItems;
    public CAdConfirmDialog _adDialog;

    /// <summary>
    /// The items in `have` are held before the scene loads, as from a saved game.
    /// </summary>
    public Scene(bool tutorial, string chestItem, IEnumerable<string> have)
    {
        var player = Add<Character>("Player");
        player.gameObject.tag = "Player";
        _itemManager = player.gameObject.AddComponent<ItemManager>();
        _health = player.gameObject.AddComponent<CharacterHealth>();
        _health.MaxHealth = 100;
        _health.CurrentHealth = 70;
        _playerCollider = player.gameObject.AddComponent<Collider2D>();
        _itemManager.SetItemMax(CItemType.Sp, 50);
        _itemManager.CollectItem(ItemClass.STACKABLE, CItemType.Sp, 30);
        foreach (var itemId in have) {
            _itemManager.CollectItem(ItemClass.KEY, itemId, 1);
        }
        Add<CharacterLoader>("CharacterLoader").character = player;
        Add<TimeManager>("TimeManager");

        _bagGroup = Add<ActivationGroup>("BagItems", player.transform);
        _bagGroup.items.AddRange(CItemType.BagItems);
        _equipGroups = new ActivationGroup[4];
        var groupNames = new[] { "Swords", "Bows", "Robes", "Rings" };
        for (var i = 0; i < 4; i++) {
            _equipGroups[i] = Add<ActivationGroup>(groupNames[i], player.transform);
            _equipGroups[i].items.AddRange(new List<string>(CItemType.EquipItems).GetRange(i * 4, 4));
        }

        Add<CAreaInfo>("AreaInfo").sceneType = tutorial ? CSceneType.Area_Tutorial : CSceneType.Area_Normal;
        Add<EventSystem>("EventSystem");
        var sprites = new List<CItemSpriteData>();
        foreach (var field in typeof(CItemType).GetFields()) {
            if (field.IsLiteral) {
                sprites.Add(new CItemSpriteData { _type = (string)field.GetValue(null), _sprite = new Sprite { name = field.Name } });
            }
        }
        var spriteManager = Add<CItemSpriteManager>("ItemSpriteManager");
        Set(spriteManager, "_items", sprites.ToArray());
        Set(spriteManager, "_defaultSprite", new Sprite { name = "Default" });
        Add<COneSourceSfxManager>("SfxManager").gameObject.AddComponent<AudioSource>();
        Add<CPopupManager>("PopupManager");
        Add<CAchievementManager>("AchievementManager");
        Add<CItemBoxLoader>("ItemBoxLoader");
        Add<CAdAdapterSelector>("AdAdapterSelector");
        _adDialog = Add<CAdConfirmDialog>("AdConfirmDialog");
        var rewards = Add<CBonusBoxRewardManager>("BonusBoxRewardManager");
        rewards._rewards = new[] {
            new CBonusBoxRewardData { _type = CItemType.Arrow, _minAmount = 3, _maxAmount = 5 },
            new CBonusBoxRewardData { _type = CItemType.Bomb, _minAmount = 1, _maxAmount = 3 },
            new CBonusBoxRewardData { _type = CItemType.Exp, _minAmount = 10, _maxAmount = 30 }
        };

        _messagePopup = Add<CMessagePopup>("MessagePopup");
        _messagePopup._popup = new GameObject("Popup");
        _messagePopup._popup.transform.SetParent(_messagePopup.transform);
        _messagePopup._messageText = Add<Text>("MessageText", _messagePopup._popup.transform);

        _bagItems = tutorial ? CItemType.TutorialBagItems : CItemType.BagItems;
        _bagManager = Add<CBagItemManager>("BagItemManager");
        _bagPanel = new GameObject("BagItemsPanel").transform;
        _bagManager._bagItemsPanel = _bagPanel;
        _bagManager._batItemPopup = new GameObject("BagItemPopup");
        _bagManager._exitButton = Add<Selectable>("ExitButton");
        var slot = Add<CBagItem>("BagItem");
        slot._selectable = slot.gameObject.AddComponent<Selectable>();
        slot._iconImage = Add<Image>("Icon", slot.transform);
        slot._equippedMark = new GameObject("EquippedMark");
        slot._equippedMark.transform.SetParent(slot.transform);
        _bagManager._bagItemPrefab = slot.gameObject;

        _dialog = Add<CItemAcquiredDialog>("ItemAcquiredDialog");
        _dialog._dialog = new GameObject("Dialog");
        _dialog._dialog.transform.SetParent(_dialog.transform);
        _dialog._itemImage = Add<Image>("ItemImage", _dialog._dialog.transform);
        _dialog._itemName = Add<Text>("ItemName", _dialog._dialog.transform);
        _dialog._itemDesc = Add<Text>("ItemDesc", _dialog._dialog.transform);
        _dialog._equipButton = Add<Selectable>("EquipButton", _dialog._dialog.transform).gameObject;
        _closeButton = Add<Selectable>("CloseButton", _dialog._dialog.transform).gameObject;
        _dialog._openSfx = new AudioClip { name = "DialogOpen" };
        _dialog._equipSfx = new AudioClip { name = "Equip" };
        _dialog._bagItemManager = _bagManager;
        _dialog.activationGroups = _equipGroups;
        _dialog._menuNav = _dialog.gameObject.AddComponent<CMenuNavigation>();
        _dialog._menuNav._defaultObject = _dialog._equipButton;
        _dialog._menuNav._altObject = _closeButton;

        _bonusBox = Add<CItemBonusBox>("BonusBox");
        _bonusBox.gameObject.AddComponent<Collider2D>();
        _bonusBox._renderer = _bonusBox.gameObject.AddComponent<SpriteRenderer>();
        _bonusBox._openedSprite = new Sprite { name = "BonusBoxOpened" };
        _bonusBox._openAnimator = _bonusBox.gameObject.AddComponent<Animator>();
        _bonusBox._openAnimator.enabled = false;
        _bonusBox._openSound = new AudioClip { name = "BonusBoxOpen" };
        _bonusBox._openDelaySec = 1f;
        _bonusBox._bonusId = "Bonus_A0";
        _rockCollider = Add<Collider2D>("Rock");

        _chest = AddBox<CItemTreasureBox>("TreasureBox", chestItem);
        _chest._renderer = _chest.gameObject.AddComponent<SpriteRenderer>();
        _chest._openedSprite = new Sprite { name = "TreasureBoxOpened" };
        _chest._openAnimator = _chest.gameObject.AddComponent<Animator>();
        _chest._openAnimator.enabled = false;
        _chest._openSound = new AudioClip { name = "TreasureBoxOpen" };
        _chest._openDelaySec = 1f;
        _chest._target = _bagManager.gameObject;
        _chest._message = "SelectFirstItem";

        _hpAltar = AddBox<CItemStatUpHp>("HpAltar", "HP_A0");
        _hpAltar._addedHp = 20;
        _hpAltar._fireObject = new GameObject("HpFire");
        _spAltar = AddBox<CItemStatUpSp>("SpAltar", "SP_A0");
        _spAltar._addedSp = 10;
        _spAltar._fireObject = new GameObject("SpFire");
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent);
        return obj.AddComponent<T>();
    }

    static T AddBox<T>(string name, string itemId) where T : CItemBoxHasItem, new()
    {
        var box = Add<T>(name);
        box._item = Add<Item>(name + "Item", box.transform);
        box._item.type = itemId;
        box._item.gameObject.AddComponent<Collider2D>();
        return box;
    }

    // Sets a serialized field that is not public.
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The player walks into a box or altar (into the item inside, for the chest and altars); a rock
    /// touches the bonus box.
    /// </summary>
    public void Touch(string what)
    {
        switch (what) {
            case "bonus": EngineLoop.Touch(_playerCollider, _bonusBox.GetComponent<Collider2D>()); break;
            case "rock": EngineLoop.Touch(_rockCollider, _bonusBox.GetComponent<Collider2D>()); break;
            case "chest": EngineLoop.Touch(_playerCollider, _chest._item.GetComponent<Collider2D>()); break;
            case "hp": EngineLoop.Touch(_playerCollider, _hpAltar._item.GetComponent<Collider2D>()); break;
            case "sp": EngineLoop.Touch(_playerCollider, _spAltar._item.GetComponent<Collider2D>()); break;
            default: Debug.LogWarning("nothing to touch called " + what); break;
        }
    }

    /// <summary>The player picks up a loose item.</summary>
    public void Pick(string itemId)
    {
        var item = Add<Item>("Loose" + itemId);
        item.type = itemId;
        EngineLoop.Touch(_playerCollider, item.gameObject.AddComponent<Collider2D>());
    }

    public CBagItem[] Slots()
    {
        return _bagPanel.GetComponentsInChildren<CBagItem>();
    }

    /// <summary>A bag slot as "index:id", another object by its name.</summary>
    public string Describe(Object selected)
    {
        if (!selected) return "none";
        var slots = Slots();
        for (var i = 0; i < slots.Length; i++) {
            if (slots[i].gameObject == selected || slots[i]._selectable == selected) return i + ":" + _bagItems[i];
        }
        return selected.name;
    }

    public string Status()
    {
        var dialog = _dialog._dialog.activeSelf
            ? "dialog: " + _dialog._itemName.text + " / " + _dialog._itemDesc.text + (_dialog._equipButton.activeSelf ? " [equip]" : " [no equip]")
            : "dialog: hidden";
        var message = _messagePopup._popup.activeSelf ? " | message: " + _messagePopup._messageText.text : "";
        return dialog + message + " | paused: " + TimeManager.Instance.Paused
            + " | selected: " + Describe(EventSystem.current.currentSelectedGameObject)
            + " | HP " + _health.CurrentHealth + "/" + _health.MaxHealth
            + " | Sp " + _itemManager.ItemCount(CItemType.Sp) + "/" + _itemManager.ItemMax(CItemType.Sp);
    }
}
