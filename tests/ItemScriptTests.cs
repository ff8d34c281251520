using System;
using System.IO;
using System.Linq;
using I2.Loc;
using PlatformerPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What each script does, driven through the example's scene as the example drives it.
/// </summary>
public class ItemScriptTests
{
    readonly StringWriter _log = new StringWriter();

    Scene Build(bool tutorial, params string[] have)
    {
        EngineLoop.UnloadScene();
        Console.SetOut(_log);
        return new Scene(tutorial, CItemType.SteelAxe, have);
    }

    Scene Load(params string[] have)
    {
        var scene = Build(false, have);
        EngineLoop.Run(EngineLoop.FrameSec);
        return scene;
    }

    static int Achievement(string name)
    {
        int value;
        return CAchievementManager.instance._values.TryGetValue(name, out value) ? value : 0;
    }

    static bool Shown(CBagItem slot) { return slot._iconImage.gameObject.activeSelf; }

    static bool Marked(CBagItem slot) { return slot._equippedMark.activeSelf; }

    static bool Paused { get { return TimeManager.Instance.Paused; } }

    class PinnedPopup : IPopup
    {
        public void CloseByEscKey() { throw new InvalidOperationException(); }

        public bool IsCloseable() { return false; }
    }

    [Fact]
    public void BagGridShowsHeldItemsAndTheActiveOneAsEquipped()
    {
        var scene = Build(false, CItemType.Map, CItemType.Gear);
        scene._bagGroup.Activate(CItemType.Gear);
        EngineLoop.Run(EngineLoop.FrameSec);

        var slots = scene.Slots();
        Assert.Equal(42, slots.Length);
        Assert.True(Shown(slots[5]));
        Assert.Equal(CItemType.Map, slots[5]._iconImage.sprite.name);
        Assert.False(Shown(slots[0]));
        Assert.Equal(new[] { slots[7] }, slots.Where(Marked));
        Assert.Equal(CItemType.Gear, scene._bagManager.EquippedItemId);
    }

    [Fact]
    public void BagGridInTheTutorialShowsTheTutorialList()
    {
        var scene = Build(true, CItemType.Crystal2, CItemType.Map);
        EngineLoop.Run(EngineLoop.FrameSec);

        var slots = scene.Slots();
        Assert.Equal(42, slots.Length);
        Assert.True(Shown(slots[1]));
        Assert.Equal(CItemType.Crystal2, slots[1]._iconImage.sprite.name);
        Assert.Equal("Default", slots[5]._iconImage.sprite.name);
        Assert.Equal(1, slots.Count(Shown));
    }

    [Fact]
    public void BagNavigationWrapsAcrossRowsAndLinksTheExitButton()
    {
        var scene = Load();
        var s = scene.Slots().Select(slot => slot._selectable).ToArray();

        Assert.Same(s[1], s[0].navigation.selectOnRight);
        Assert.Null(s[0].navigation.selectOnLeft);
        Assert.Same(s[6], s[7].navigation.selectOnLeft);
        Assert.Same(s[7], s[6].navigation.selectOnRight);
        Assert.Same(s[2], s[9].navigation.selectOnUp);
        Assert.Same(s[9], s[2].navigation.selectOnDown);

        scene._bagManager.SelectFirstItem();
        Assert.Same(s[0].gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.Same(s[0], scene._bagManager.GetFirstItemSelectable());

        var exit = scene._bagManager._exitButton;
        scene._bagManager.SetExitButtonNav(exit);
        Assert.Same(s[35], exit.navigation.selectOnUp);
        Assert.All(s.Skip(35), slot => Assert.Same(exit, slot.navigation.selectOnDown));
        Assert.Same(s[35], s[28].navigation.selectOnDown);
    }

    [Fact]
    public void EquipFromTheBagMovesTheMark()
    {
        var scene = Load();
        scene._bagManager.EquipItem(CItemType.Gear);
        scene._bagManager.EquipItem(CItemType.Map);

        var slots = scene.Slots();
        Assert.Equal(new[] { slots[5] }, slots.Where(Marked));
        Assert.Equal(CItemType.Map, scene._bagManager.EquippedItemId);
    }

    [Fact]
    public void CollectedItemsShowAndCountTowardAchievements()
    {
        var scene = Load(CItemType.SkillDash, "HP_A1", "SP_A3");
        scene.Pick(CItemType.Map);
        scene.Pick(CItemType.Map);
        scene.Pick(CItemType.SkillSlash);
        scene.Pick("HP_A0");
        scene.Pick("SP_A0");

        Assert.True(Shown(scene.Slots()[5]));
        Assert.Equal(3, Achievement("Treasure Hunter"));
        Assert.Equal(2, Achievement("Skill Master"));
        Assert.Equal(2, Achievement("Full HP"));
        Assert.Equal(2, Achievement("Full SP"));
    }

    [Fact]
    public void BonusBoxGrantsARewardOnceAndShowsItAfterTheDelay()
    {
        var scene = Load();
        var box = scene._bonusBox;
        scene.Touch("rock");
        Assert.False(box._openAnimator.enabled);

        scene.Touch("bonus");
        var reward = box._reward;
        Assert.Equal(1, scene._itemManager.ItemCount("Bonus_A0"));
        Assert.Equal(reward.Amount, scene._itemManager.ItemCount(reward.Type));
        Assert.Contains("Sound: BonusBoxOpen", _log.ToString());
        Assert.True(box._openAnimator.enabled);
        Assert.False(box.GetComponent<Collider2D>().enabled);
        Assert.True(Paused);

        EngineLoop.Run(0.9f);
        Assert.False(scene._dialog._dialog.activeSelf);
        EngineLoop.Run(0.1f);
        Assert.Equal(ScriptLocalization.Get("Item/" + reward.Type + "_N") + " x " + reward.Amount, scene._dialog._itemName.text);

        scene.Touch("bonus");
        Assert.Equal(1, scene._itemManager.ItemCount("Bonus_A0"));
    }

    [Fact]
    public void AdCallbacksGrantTheRewardOrLetTheBoxBeTouchedAgain()
    {
        var scene = Load();
        scene.Touch("bonus");
        scene._bonusBox.CancelOpen();
        scene.Touch("bonus");
        Assert.Equal(2, scene._itemManager.ItemCount("Bonus_A0"));

        scene._bonusBox.CompleteAd();
        Assert.False(scene._adDialog.gameObject.activeSelf);
        Assert.Equal(3, scene._itemManager.ItemCount("Bonus_A0"));
    }

    [Fact]
    public void TreasureChestOpensShowsItsItemAndMessagesTheTargetOnClose()
    {
        var scene = Load();
        scene.Touch("chest");

        Assert.False(scene._chest._item.gameObject.activeSelf);
        Assert.True(scene._chest._openAnimator.enabled);
        Assert.Equal(1, Achievement("Box Opener"));
        Assert.Contains("Sound: TreasureBoxOpen", _log.ToString());
        Assert.True(Paused);

        EngineLoop.Run(1f);
        Assert.Equal("Steel Axe", scene._dialog._itemName.text);
        scene._dialog.CloseDialog();
        Assert.Same(scene.Slots()[0].gameObject, EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void BoxesHeldAtLoadAreOpenedWithoutAnimationOrAchievement()
    {
        var scene = Load(CItemType.SteelAxe, "Bonus_A0", "HP_A0");

        Assert.Equal("TreasureBoxOpened", scene._chest._renderer.sprite.name);
        Assert.False(scene._chest._item.gameObject.activeSelf);
        Assert.False(scene._chest._openAnimator.enabled);
        Assert.Equal("BonusBoxOpened", scene._bonusBox._renderer.sprite.name);
        Assert.False(scene._bonusBox._openAnimator.enabled);
        Assert.False(scene._hpAltar._fireObject.activeSelf);
        Assert.True(scene._spAltar._fireObject.activeSelf);
        Assert.Equal(0, Achievement("Box Opener"));

        CItemBoxLoader.instance.UnlockBoxAchievement();
        Assert.Equal(2, Achievement("Box Opener"));
    }

    [Fact]
    public void HpAltarRaisesAndRefillsHealth()
    {
        var scene = Load();
        scene.Touch("hp");

        Assert.Equal(120, scene._health.MaxHealth);
        Assert.Equal(120, scene._health.CurrentHealth);
        Assert.False(scene._hpAltar._fireObject.activeSelf);
        Assert.True(scene._messagePopup._popup.activeSelf);
        Assert.Equal(ScriptLocalization.Get("Message/Msg_HpUp"), scene._messagePopup._messageText.text);
    }

    [Fact]
    public void SpAltarRaisesAndRefillsSpUpToTheNewMax()
    {
        var scene = Load();
        scene.Touch("sp");

        Assert.Equal(60, scene._itemManager.ItemMax(CItemType.Sp));
        Assert.Equal(60, scene._itemManager.ItemCount(CItemType.Sp));
        Assert.False(scene._spAltar._fireObject.activeSelf);
        Assert.Equal(ScriptLocalization.Get("Message/Msg_SpUp"), scene._messagePopup._messageText.text);
    }

    [Fact]
    public void AcquiredDialogShowsTheItemAndPauses()
    {
        var scene = Load();
        scene._dialog.ShowDialog(CItemType.Arrow, 3);

        Assert.True(scene._dialog._dialog.activeSelf);
        Assert.Equal(CItemType.Arrow, scene._dialog._itemImage.sprite.name);
        Assert.Equal("Arrow x 3", scene._dialog._itemName.text);
        Assert.Equal(ScriptLocalization.Get("Item/Arrow_D"), scene._dialog._itemDesc.text);
        Assert.False(scene._dialog._equipButton.activeSelf);
        Assert.Contains("Sound: DialogOpen", _log.ToString());
        Assert.True(Paused);
    }

    [Fact]
    public void AcquiredDialogWithoutANameLogsAnErrorBeforePausing()
    {
        var scene = Load();
        scene._dialog.ShowDialog("NoSuchItem");

        Assert.Contains("Error: itemName is null. itemType=[NoSuchItem]", _log.ToString());
        Assert.False(Paused);
        Assert.False(scene._dialog._dialog.activeSelf);
    }

    [Fact]
    public void GamepadFocusGoesToTheEquipButtonOrTheAlternativeWhenItIsHidden()
    {
        var scene = Load();
        EngineLoop.SetGamepads("Pad");
        scene._dialog.ShowDialog(CItemType.SteelAxe);
        Assert.Same(scene._dialog._equipButton, EventSystem.current.currentSelectedGameObject);

        scene._dialog.CloseDialog();
        scene._dialog.ShowDialog(CItemType.HunterSword);
        Assert.False(scene._dialog._equipButton.activeSelf);
        Assert.Same(scene._closeButton, EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void EquipFromTheDialogGoesToTheFirstGroupListingTheItemOrTheBag()
    {
        var scene = Load();
        scene._equipGroups[0].items.Add(CItemType.Cannon);
        scene._dialog.ShowDialog(CItemType.Cannon);
        scene._dialog.EquipItem();

        Assert.Equal(CItemType.Cannon, scene._equipGroups[0].AllActiveItems().Single());
        Assert.Empty(scene._equipGroups[1].AllActiveItems());
        Assert.Contains("Sound: Equip", _log.ToString());
        Assert.False(scene._dialog._dialog.activeSelf);
        Assert.False(Paused);

        scene._dialog.ShowDialog(CItemType.Torch);
        scene._dialog.EquipItem();
        Assert.Equal(CItemType.Torch, scene._bagManager.EquippedItemId);
    }

    [Fact]
    public void EscClosesOnlyTheTopPopupAndOnlyWhenItIsCloseable()
    {
        var scene = Load();
        var closed = 0;
        scene._dialog.CloseDialogEvent += () => closed++;
        scene._dialog.ShowDialog(CItemType.Map);
        scene.Touch("hp");

        EngineLoop.PressKey(KeyCode.Escape);
        Assert.False(scene._messagePopup._popup.activeSelf);
        Assert.True(scene._dialog._dialog.activeSelf);

        CPopupManager.instance.AddPopup(new PinnedPopup());
        EngineLoop.PressKey(KeyCode.Escape);
        Assert.True(scene._dialog._dialog.activeSelf);

        CPopupManager.instance.DeletePopup();
        EngineLoop.PressKey(KeyCode.Escape);
        Assert.False(scene._dialog._dialog.activeSelf);
        Assert.False(Paused);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void SpritesFallBackToTheDefaultAndTheCatalogueSortsTheIds()
    {
        Load();
        Assert.Equal(CItemType.SteelAxe, CItemSpriteManager.GetSprite(CItemType.SteelAxe).name);
        Assert.Equal("Default", CItemSpriteManager.GetSprite("EmptySlot6").name);

        Assert.True(CItemType.IsEquipItem(CItemType.Cannon));
        Assert.False(CItemType.IsEquipItem(CItemType.Map));
        Assert.Equal(42, CItemType.BagItems.Distinct().Count());
        Assert.Equal(42, CItemType.TutorialBagItems.Distinct().Count());
        Assert.DoesNotContain(CItemType.BagItems, CItemType.IsEquipItem);
        Assert.All(CItemType.BagItems.Concat(CItemType.EquipItems), id => Assert.NotNull(ScriptLocalization.Get("Item/" + id + "_N")));
    }
}
