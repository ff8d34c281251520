/*
 * A modal popup announcing an acquired item, with an optional equip button. ShowDialog fills in
 * the image, localized name and description, registers with CPopupManager, pauses time and shows
 * the panel. CloseDialog undoes each of those steps and then raises CloseDialogEvent, which is how
 * callers such as the treasure box learn that the popup has ended. EquipItem routes an id either
 * to a matching activation group or to the bag manager, then closes.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace PlatformerPro
{
    public class CItemAcquiredDialog : MonoBehaviour, IPopup
    {
        /// <summary>
        /// Set by the first instance to wake; later instances leave it unchanged.
        /// </summary>
        public static CItemAcquiredDialog instance;

        public GameObject _dialog;

        public Image _itemImage;

        public Text _itemName;

        public Text _itemDesc;

        public GameObject _equipButton;

        public AudioClip _openSfx;

        public CBagItemManager _bagItemManager;

        public AudioClip _equipSfx;

        protected string _itemId;

        public CMenuNavigation _menuNav;

        public ActivationGroup[] activationGroups;

        //----- delegate -----
        public delegate void OnCloseDialog();

        public event OnCloseDialog CloseDialogEvent;

        void Awake()
        {
            if (instance == null) {
                instance = this;
            }
        }

        void Start()
        {
            if (_dialog.activeSelf) {
                _dialog.SetActive(false);
            }
        }

        public void ShowDialog(string itemType, int itemAmount = 0)
        {
            _itemId = itemType;
            _itemImage.sprite = CItemSpriteManager.GetSprite(itemType);

            // Localization keys follow the pattern Item/<id>_N and Item/<id>_D. A missing name
            // logs an error and returns before anything is shown or paused.
            var itemNameKey = "Item/" + itemType + "_N";
            var itemName = ScriptLocalization.Get(itemNameKey);
            if (itemName == null) {
                Debug.LogError("itemName is null. itemType=[" + itemType + "]");
                return;
            }
            // Zero means no count: ("Arrow", 5) shows "<name> x 5", while ("Arrow", 0) shows the
            // bare name.
            if (itemAmount == 0) {
                _itemName.text = itemName;
            }
            else {
                _itemName.text = itemName + " x " + itemAmount;
            }

            var itemDesc = ScriptLocalization.Get("Item/" + itemType + "_D");
            if (itemDesc == null) {
                Debug.LogWarning("itemDesc is null. itemType=[" + itemType + "]");
            }
            // A missing description only logs a warning, and the text is cleared so a previous
            // item's description does not linger.
            if (!string.IsNullOrEmpty(itemDesc)) {
                _itemDesc.text = itemDesc;
            }
            else {
                _itemDesc.text = string.Empty;
            }


            if (CItemType.CannotEquipItems.Contains(_itemId)) {
                _equipButton.SetActive(false);
            } else {
                _equipButton.SetActive(true);
            }
            
            COneSourceSfxManager.Instance.PlaySfx(_openSfx);

            CPopupManager.instance.AddPopup(this);
            TimeManager.Instance.Pause();
            _dialog.SetActive(true);

            // With a joystick, focus goes to the alternate object exactly when the equip button
            // was hidden above, and otherwise to the default object.
            if (CMenuNavigation.isConnectedJoystick()) {
                if (CItemType.CannotEquipItems.Contains(_itemId)) {
                    _menuNav.SelectAltObject();
                }
                else {
                    _menuNav.SelectDefaultObject();
                }
            }
        }

        public void EquipItem()
        {
            // Ids in CItemType.EquipItems go to the first activation group whose item list
            // contains them; if no group does, nothing is activated. All other ids are handed to
            // CBagItemManager.
            if (CItemType.IsEquipItem(_itemId)) {
                for (var i = 0; i < activationGroups.Length; ++i){
                    if (activationGroups[i].items.Contains(_itemId)) {
                        activationGroups[i].Activate(_itemId);
                        break;
                    } 
                }
            }
            else {
                _bagItemManager.EquipItem(_itemId);
            }
            COneSourceSfxManager.Instance.PlaySfx(_equipSfx);
            CloseDialog();
        }

        public void CloseDialog()
        {
            CPopupManager.instance.DeletePopup();

            // Stops coroutines on this component before resuming time.
            StopAllCoroutines();

            TimeManager.Instance.UnPause();
            _dialog.SetActive(false);

            // Raised after the panel is hidden and time has resumed; handlers may unsubscribe
            // during the call, as CItemTreasureBox does.
            if (CloseDialogEvent != null) {
                CloseDialogEvent.Invoke();
            }
        }

        public void CloseByEscKey()
        {
            CloseDialog();
        }
        
        public bool IsCloseable()
        {
            return true;
        }

    }
}
