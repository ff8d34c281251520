// Stand-in for the achievement service: keeps the highest value reported for each achievement and logs it.
using System.Collections.Generic;
using UnityEngine;

public class CAchievementManager : MonoBehaviour
{
    public static CAchievementManager instance;

    public Dictionary<string, int> _values = new Dictionary<string, int>();

    void Awake()
    {
        instance = this;
    }

    public void UnlockAchievement(string name, int value)
    {
        int old;
        if (!_values.TryGetValue(name, out old) || value > old) _values[name] = value;
        Debug.Log("Achievement " + name + ": " + _values[name]);
    }
}
