/*
 * Base class for boxes that hold a PlatformerPro Item. Start calls Init, which subscribes to the
 * item's CollectItem event, and collecting the item then opens the box. By default, opening just
 * deactivates the item's GameObject, and subclasses set BoxType and add effects around these
 * hooks.
 */
using UnityEngine;

namespace PlatformerPro
{
    public abstract class CItemBoxHasItem : MonoBehaviour, IItemBox
    {
        public Item _item;

        [HideInInspector]
        public abstract EItemBoxType BoxType { get; }

        public string ItemId
        {
            get {
                return _item.type;
            }
        }

        void Start()
        {
            Init();
        }

        protected virtual void Init()
        {
            _item.CollectItem += HandleCollectItem;
        }

        protected virtual void HandleCollectItem(object sender, ItemEventArgs e)
        {
            OpenBox();
        }

        public virtual void OpenBox()
        {
            _item.gameObject.SetActive(false);
        }

        public virtual void ForceOpenBox()
        {
            _item.gameObject.SetActive(false);
        }        

    }

}
