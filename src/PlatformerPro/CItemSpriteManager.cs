/*
 * Holds the inspector list of item sprites and serves lookups by id, falling back to
 * _defaultSprite for any unknown id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PlatformerPro
{
    public class CItemSpriteManager : MonoBehaviour
    {
        [SerializeField]
        protected CItemSpriteData[] _items;

        [SerializeField]
        protected Sprite _defaultSprite;

        public Dictionary<string, Sprite> _itemSpriteDic;

        public static CItemSpriteManager instance;

        void Awake()
        {
            if (instance == null) {
                instance = this;
            }

            // Every instance builds its own dictionary, but GetSprite reads only the singleton's.
            // A repeated _type in _items makes Dictionary.Add throw.
            _itemSpriteDic = new Dictionary<string, Sprite>(_items.Length);
            foreach (var item in _items) {
                _itemSpriteDic.Add(item._type, item._sprite);
            }
        }

        public static Sprite GetSprite(string itemId)
        {
            if (instance._itemSpriteDic.ContainsKey(itemId)) {
                return instance._itemSpriteDic[itemId];
            }
            else {
                return instance._defaultSprite;
            }
        }

    }

    [System.Serializable]
    public class CItemSpriteData
    {
        public string _type;
        public Sprite _sprite;
    }

}
