// Stand-in for the platformer asset (namespace PlatformerPro): a small working replacement for the
// character, its items, health, activation groups and the game's pause.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlatformerPro
{
    public enum ItemClass { STACKABLE, KEY }

    public interface ICharacterReference { }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(string type, int amount)
        {
            Type = type;
            Amount = amount;
        }

        public string Type { get; private set; }

        public int Amount { get; private set; }
    }

    public class ActivationEventArgs : EventArgs
    {
        public ActivationEventArgs(string itemId) { ItemId = itemId; }

        public string ItemId { get; private set; }
    }

    /// <summary>The player; it is loaded once it has started.</summary>
    public class Character : MonoBehaviour, ICharacterReference
    {
        public bool IsLoaded { get; private set; }

        void Start()
        {
            IsLoaded = true;
        }
    }

    public class CharacterLoader : MonoBehaviour
    {
        static CharacterLoader instance;

        public Character character;

        void Awake()
        {
            instance = this;
        }

        public static CharacterLoader GetCharacterLoader() { return instance; }
    }

    public class CharacterHealth : MonoBehaviour
    {
        public int MaxHealth;

        public int CurrentHealth;

        public void Heal(int amount)
        {
            CurrentHealth = Math.Min(MaxHealth, CurrentHealth + amount);
        }
    }

    /// <summary>A count per item id, clamped to the id's max where one is set.</summary>
    public class ItemManager : MonoBehaviour
    {
        Dictionary<string, int> counts = new Dictionary<string, int>();
        Dictionary<string, int> maxes = new Dictionary<string, int>();

        public event EventHandler<ItemEventArgs> ItemCollected;

        public void CollectItem(ItemClass itemClass, string type, int amount)
        {
            var count = ItemCount(type) + amount;
            counts[type] = maxes.ContainsKey(type) ? Math.Min(count, maxes[type]) : count;
            Debug.Log("Collected " + type + " x " + amount + ", now " + counts[type]);
            if (ItemCollected != null) ItemCollected(this, new ItemEventArgs(type, amount));
        }

        public int ItemCount(string type)
        {
            int count;
            return counts.TryGetValue(type, out count) ? count : 0;
        }

        public bool HasItem(string type) { return ItemCount(type) > 0; }

        public int ItemMax(string type)
        {
            int max;
            return maxes.TryGetValue(type, out max) ? max : 0;
        }

        public void SetItemMax(string type, int max) { maxes[type] = max; }
    }

    /// <summary>A pickup: the character that touches it collects it, then CollectItem is raised.</summary>
    public class Item : MonoBehaviour
    {
        public string type;

        public ItemClass itemClass = ItemClass.KEY;

        public int amount = 1;

        public event EventHandler<ItemEventArgs> CollectItem;

        void OnTriggerEnter2D(Collider2D other)
        {
            var character = other.GetComponent<Character>();
            if (character == null) return;
            character.GetComponent<ItemManager>().CollectItem(itemClass, type, amount);
            if (CollectItem != null) CollectItem(this, new ItemEventArgs(type, amount));
        }
    }

    /// <summary>A set of items of which one at a time is active.</summary>
    public class ActivationGroup : MonoBehaviour
    {
        public List<string> items = new List<string>();

        string activeItem;

        public event EventHandler<ActivationEventArgs> Activated;

        public void Activate(string itemId)
        {
            if (!items.Contains(itemId)) return;
            activeItem = itemId;
            Debug.Log(name + ": " + itemId + " active");
            if (Activated != null) Activated(this, new ActivationEventArgs(itemId));
        }

        public List<string> AllActiveItems()
        {
            var active = new List<string>();
            if (activeItem != null) active.Add(activeItem);
            return active;
        }
    }

    public class TimeManager : MonoBehaviour
    {
        public static TimeManager Instance { get; private set; }

        public bool Paused { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        public void Pause() { Paused = true; }

        public void UnPause() { Paused = false; }
    }
}
