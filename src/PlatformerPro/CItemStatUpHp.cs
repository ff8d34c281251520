/*
 * An altar that raises maximum health when its item is collected, then hides the item and its fire
 * object and shows a localized HP-up message.
 */
using UnityEngine;
using PlatformerPro;
using I2.Loc;

namespace PlatformerPro
{
    public class CItemStatUpHp : CItemBoxHasItem
    {
        [HideInInspector]
        public override EItemBoxType BoxType {
            get {
                return EItemBoxType.ALTAR;
            }
        }

        public int _addedHp;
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
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            var characterHP = player.GetComponent<CharacterHealth>();
            if (characterHP == null) {
                Debug.Log("CharacterHealth is null");
            } else {
                // Raises the cap, then heals by the new maximum: MaxHealth 10 with _addedHp 2
                // becomes 12, and a heal of 12 is requested. If CharacterHealth is missing, this
                // step is skipped but the altar still opens.
                characterHP.MaxHealth += _addedHp;
                characterHP.Heal(characterHP.MaxHealth);
            }
            
            base.HandleCollectItem(sender, e);
            
            CMessagePopup.instance.ShowPopup(ScriptLocalization.Get("Message/Msg_HpUp"), null);
            
        }
    }
}
