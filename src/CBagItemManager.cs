/*
 * Builds and drives the bag screen: a grid of CBagItem entries, one per id from SelectBagItems,
 * laid out seven per row, plus the achievement counters tied to collecting them. Start launches
 * Init, which waits for the character to load and finds its ItemManager and the activation group
 * named "BagItems". Init then spawns the entries, wires grid navigation, counts what is already
 * owned and subscribes to collection events. Equipping flows one way: EquipItem activates an id in
 * the group, and OnItemEquiped, hooked to the group's Activated event, moves the equipped
 * highlight. The four HashSets are only ever added to, so each achievement call receives a count
 * of distinct ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlatformerPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CBagItemManager : MonoBehaviour
{
    public static CBagItemManager _instance;

    public GameObject _bagItemPrefab;

    public GameObject _batItemPopup;

    public Transform _bagItemsPanel;

    public ItemManager _itemManager;

    public ActivationGroup _bagItemGroups;

    /// <summary>
    /// Id currently active in the bag group, kept up to date by Init and OnItemEquiped.
    /// </summary>
    protected string _equippedItemId = string.Empty;

    public string EquippedItemId
    {
        get {
            return _equippedItemId;
        }
    }

    /// <summary>
    /// Maps each bag id to its spawned entry and is filled once in CreateBagItems; Dictionary.Add
    /// throws if the chosen list repeats an id.
    /// </summary>
    protected Dictionary<string, CBagItem> _bagItemDic;

    protected HashSet<string> _collectedBagItems;
    protected HashSet<string> _collectedSkillItems;
    protected HashSet<string> _collectedHpUps;
    protected HashSet<string> _collectedSpUps;

    /// <summary>
    /// Grid width: navigation treats index i as row i / 7, and the entry directly above index i is
    /// i - 7.
    /// </summary>
    private const int MAX_COL = 7;

    public Selectable _exitButton;

    protected Selectable[] _selectables;

    void Awake()
    {
        // Only the first instance becomes the singleton and allocates the collections. A duplicate
        // disables itself, and Unity does not call Start on a disabled script, so its Init does
        // not run unless it is re-enabled.
        if (_instance == null) {
            _instance = this;
            
            _bagItemDic = new Dictionary<string, CBagItem>(CItemType.BagItems.Length);
            _collectedBagItems  = new HashSet<string>();
            _collectedSkillItems = new HashSet<string>();
            _collectedHpUps     = new HashSet<string>();
            _collectedSpUps     = new HashSet<string>();
        }
        else {
            this.enabled = false;
        }
    }

    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        var character = CharacterLoader.GetCharacterLoader().character;
        // Polls once per frame until the character reports loaded, because the ItemManager and
        // activation groups below are taken from it.
        while (!character.IsLoaded) {
            yield return true;
        }

        // ItemManagerの取得
        if (_itemManager == null) {
            _itemManager = character.GetComponentInChildren<ItemManager>();
        }

        // BagItemの対象Groupを探す
        if (_bagItemGroups == null)
        {
           // Takes the first child group whose GameObject is named exactly "BagItems"; if none
           // matches, the field stays null and the subscription below throws.
           var groups = character.GetComponentsInChildren<ActivationGroup>();
            foreach (var group in groups)
            {
                if (group.name == "BagItems")
                {
                    _bagItemGroups = group;
                    break;
                }
            }
        }
        // Subscribes before reading the current state, then treats the first active id as
        // equipped. This must happen before CreateBagItems so the matching entry is built in its
        // equipped state.
        _bagItemGroups.Activated += OnItemEquiped;
        var allActiveItems = _bagItemGroups.AllActiveItems();
        if (allActiveItems.Count > 0) {
            _equippedItemId = allActiveItems[0];
        }

        var bagItemNames = SelectBagItems();
        // Sized to the chosen list so MakeSelectableWay can store each entry's Selectable at the
        // same index as its id.
        _selectables = new Selectable[bagItemNames.Length];
        
        CreateBagItems(bagItemNames);
        MakeSelectableWay(bagItemNames);
        SetAchievementValues();

        // Hooked last, after _bagItemDic is filled, so OnItemCollected can look entries up.
        _itemManager.ItemCollected += OnItemCollected;
    }

    void CreateBagItems(string[] bagItems)
    {
        foreach (var itemId in bagItems) {
            var obj = Instantiate(_bagItemPrefab, _bagItemsPanel);

            var bagItem = obj.GetComponent<CBagItem>();
            // Items already owned at load mark the entry as collected and seed the achievement
            // sets, but nothing is unlocked here.
            var collected = _itemManager.HasItem(itemId);
            bagItem.Init(itemId, collected, itemId == _equippedItemId);

            bagItem._menuObj = _batItemPopup;
            
            _bagItemDic.Add(itemId, bagItem);

            if (collected) {
                _collectedBagItems.Add(itemId);
                if (CItemType.SkillItems.Contains(itemId)) {
                    _collectedSkillItems.Add(itemId);
                }
            }
        }
    }

    void SetAchievementValues()
    {
        foreach (var type in CItemType.AllHpUps) {
            if (_itemManager.HasItem(type)) {
                _collectedHpUps.Add(type);        
            }
        }

        foreach (var type in CItemType.AllSpUps) {
            if (_itemManager.HasItem(type)) {
                _collectedSpUps.Add(type);        
            }
        }
    }

    void MakeSelectableWay(string[] items)
    {
        for (var i = 0; i < items.Length; i++) {
            // Example: with 42 ids, index 8 is in row 1, its left neighbour is index 7 and the
            // entry above is index 1. Left and right links run straight through the list, so index
            // 7's left is index 6, the end of row 0.
            var row = i / MAX_COL;
            var curItem = _bagItemDic[items[i]];

            _selectables[i] = curItem._selectable;

            // NOTE: 左右で遷移
            if (i > 0) {
                var leftItem = _bagItemDic[items[i - 1]];
                
                // Navigation is a struct, so each change is made on a copy and assigned back;
                // setting a field on the property directly would not compile.
                var leftNav = leftItem._selectable.navigation;
                leftNav.selectOnRight = curItem._selectable;
                leftItem._selectable.navigation = leftNav;

                var rightNav = curItem._selectable.navigation;
                rightNav.selectOnLeft = leftItem._selectable;
                curItem._selectable.navigation = rightNav;
            }

            // NOTE: 上限に達してない場合上下で遷移
            if (row > 0) {
                var upItem = _bagItemDic[items[i - MAX_COL]];
                
                var upNav = upItem._selectable.navigation;
                upNav.selectOnDown = curItem._selectable;
                upItem._selectable.navigation = upNav;

                var downNav = curItem._selectable.navigation;
                downNav.selectOnUp = upItem._selectable;
                curItem._selectable.navigation = downNav;
            }
        }
    }

    public void SelectFirstItem()
    {
        // Calls SelectBagItems again, so the first id matches the list Init used only while the
        // scene type is unchanged. OnSelect(null) is called by hand so the entry runs its
        // selection handling immediately.
        var firstItem = _bagItemDic[SelectBagItems()[0]];
        EventSystem.current.SetSelectedGameObject(firstItem._selectable.gameObject);
        firstItem._selectable.OnSelect(null);
    }

    public Selectable GetFirstItemSelectable()
    {
        return _bagItemDic[SelectBagItems()[0]]._selectable;
    }

    public void SetExitButtonNav(Selectable exitButton)
    {
        // 上はアイテム一覧最終ラインから
        var exitNav = _exitButton.navigation;
        // Both steps use the field _exitButton and the last seven slots. With 42 entries, up from
        // the exit goes to index 35, and indexes 35 to 41 all point down to the exit. The list
        // needs at least seven entries for these indexes to exist.
        exitNav.selectOnUp = _selectables[_selectables.Length - MAX_COL];
        _exitButton.navigation = exitNav;
        
        // アイテム一覧の最終ラインの下は exitButton へ
        for (var i = _selectables.Length - 1; i >= _selectables.Length - MAX_COL; i--) {
            var selectable = _selectables[i];
            var nav = selectable.navigation;
            nav.selectOnDown = _exitButton;
            selectable.navigation = nav;
        }
    }

    string[] SelectBagItems()
    {
        if(CAreaInfo.instance.sceneType == CSceneType.Area_Tutorial){
            return CItemType.TutorialBagItems;  
        }else{
            return CItemType.BagItems;
        }
    }

    void OnItemCollected(object o, ItemEventArgs e) {
        var itemId = e.Type;
        
        // For bag ids, the entry is updated, and the Treasure Hunter and Skill Master sets grow
        // only while CAchievementManager.instance exists. HP and SP ups are recorded regardless,
        // and only their unlock call depends on it.
        if (_bagItemDic.ContainsKey(itemId)) {
            _bagItemDic[itemId].Collected();

            if (CAchievementManager.instance) {
                _collectedBagItems.Add(itemId);
                CAchievementManager.instance.UnlockAchievement("Treasure Hunter", _collectedBagItems.Count);
                if (CItemType.SkillItems.Contains(itemId)) {
                    _collectedSkillItems.Add(itemId);
                    CAchievementManager.instance.UnlockAchievement("Skill Master", _collectedSkillItems.Count);    
                }
            }
        }
        else {
            if (CItemType.AllHpUps.Contains(itemId)) {
                _collectedHpUps.Add(itemId);
                if (CAchievementManager.instance) {
                    CAchievementManager.instance.UnlockAchievement("Full HP", _collectedHpUps.Count);    
                }
            }
            else if (CItemType.AllSpUps.Contains(itemId)) {
                _collectedSpUps.Add(itemId);
                if (CAchievementManager.instance) {
                    CAchievementManager.instance.UnlockAchievement("Full SP", _collectedSpUps.Count);    
                }
            }
        }
    }

    void OnItemEquiped(object o, ActivationEventArgs e)
    {
        // Clears the old highlight before switching. Ids missing from the dictionary are skipped,
        // so activating a group id that has no bag entry just clears the highlight.
        if (_bagItemDic.ContainsKey(_equippedItemId)) {
            _bagItemDic[_equippedItemId].Unequip();
        }

        _equippedItemId = e.ItemId;
        if (_bagItemDic.ContainsKey(_equippedItemId)) {
            _bagItemDic[_equippedItemId].Equip();    
        }
    }

    public void EquipItem(string itemId)
    {
        // Only asks the group to activate the id; the bag view changes when the group's Activated
        // event reaches OnItemEquiped.
        _bagItemGroups.Activate(itemId);
    }
}
