/*
 * An altar that raises the Sp capacity in the player's ItemManager when its item is collected and
 * refills Sp. It then hides the item and its fire object and shows a localized message.
 */
using UnityEngine;
using PlatformerPro;
using I2.Loc;

namespace PlatformerPro
{
    public class CItemStatUpSp : CItemBoxHasItem
    {
        [HideInInspector]
        public override EItemBoxType BoxType {
            get {
                return EItemBoxType.ALTAR;
            }
        }

        public int _addedSp;
        public GameObject _fireObject;

        public override void OpenBox()
        {
            base.OpenBox();
            _fireObject.SetActive(false);
        }

        public override void ForceOpenBox()
        {
            base.ForceOpenBox();
            _fireObject.SetActive(false);
        }

        protected override void HandleCollectItem(object sender, ItemEventArgs e)
        {
            var player = GameObject.FindGameObjectWithTag("Player");
            var playerItemManager = player.GetComponent<ItemManager>();

            if (playerItemManager == null) {
                Debug.Log("ItemManager is null");
            } else {
                // The new cap is read back for the refill: a max of 5 with _addedSp 1 is set to 6,
                // then 6 Sp are collected. Without an ItemManager, the stat change is skipped but
                // the altar still opens.
                playerItemManager.SetItemMax("Sp", playerItemManager.ItemMax("Sp") + _addedSp);
                playerItemManager.CollectItem(ItemClass.STACKABLE, "Sp", playerItemManager.ItemMax("Sp"));
            }

            base.HandleCollectItem(sender, e);
            CMessagePopup.instance.ShowPopup(ScriptLocalization.Get("Message/Msg_SpUp"), null);
        }
    }
}
