using System.Collections;
using UnityEngine;

namespace PlatformerPro
{
    /// <summary>
    /// Opens at load every box whose item the character already holds, and counts the treasure
    /// boxes opened for the box achievement.
    /// </summary>
    public class CItemBoxLoader : MonoBehaviour
    {
        public static CItemBoxLoader instance;

        protected int _openedBoxCount;

        void Awake()
        {
            if (instance == null) {
                instance = this;
            }
        }

        void Start()
        {
            StartCoroutine(Init());
        }

        /// <summary>
        /// Boxes opened at load get their opened look without the animation, and are counted
        /// without reporting the achievement again.
        /// </summary>
        IEnumerator Init()
        {
            var character = CharacterLoader.GetCharacterLoader().character;
            while (!character.IsLoaded) {
                yield return true;
            }

            var itemManager = character.GetComponentInChildren<ItemManager>();
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>()) {
                var box = behaviour as IItemBox;
                if (box != null && itemManager.HasItem(box.ItemId)) {
                    box.ForceOpenBox();
                    if (box.BoxType == EItemBoxType.TREASURE) {
                        _openedBoxCount++;
                    }
                }
            }
        }

        public void UnlockBoxAchievement()
        {
            _openedBoxCount++;
            if (CAchievementManager.instance) {
                CAchievementManager.instance.UnlockAchievement("Box Opener", _openedBoxCount);
            }
        }
    }
}
