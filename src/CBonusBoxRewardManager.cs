using UnityEngine;
using PlatformerPro;

/// <summary>
/// Picks the bonus box reward from the table set in the scene.
/// </summary>
public class CBonusBoxRewardManager : MonoBehaviour
{
    public static CBonusBoxRewardManager instance;

    public CBonusBoxRewardData[] _rewards;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        }
    }

    /// <summary>
    /// Any entry of the table, with an amount from its least to its most, both included.
    /// </summary>
    public ItemEventArgs CreateReward()
    {
        var reward = _rewards[Random.Range(0, _rewards.Length)];
        return new ItemEventArgs(reward._type, Random.Range(reward._minAmount, reward._maxAmount + 1));
    }
}

[System.Serializable]
public class CBonusBoxRewardData
{
    public string _type;
    public int _minAmount;
    public int _maxAmount;
}
