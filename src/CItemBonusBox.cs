/*
 * A bonus box that grants a random reward when the character touches it. The first trigger from an
 * object carrying ICharacterReference asks CBonusBoxRewardManager for a reward. GetReward then
 * adds the stackable reward plus one key item named by _bonusId, plays the sound, starts the open
 * animation, pauses time and shows the acquired dialog after _openDelaySec. CompleteAd closes the
 * ad dialog and runs the same grant, and CancelOpen re-arms the box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlatformerPro;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Utils;

public class CItemBonusBox : MonoBehaviour, IItemBox
{
    [HideInInspector]
    public EItemBoxType BoxType
    {
        get {
            return EItemBoxType.BONUS;
        }
    }

    public SpriteRenderer _renderer;
        
    public Sprite _openedSprite;

    public Animator _openAnimator;

    public AudioClip _openSound;

    public float _openDelaySec;


    [HideInInspector]
    public ItemEventArgs _reward;

    /// <summary>
    /// The amount is copied into an ObscuredInt when the reward is created, and this copy, not
    /// _reward.Amount, is what gets granted and displayed.
    /// </summary>
    protected ObscuredInt _rewardAmount;


    public string _bonusId;

    protected Collider2D myCollider;

    /// <summary>
    /// Set before any grant, together with disabling the collider, so a second overlap cannot open
    /// the box twice.
    /// </summary>
    protected bool hasHitCharacter;


    // Add ADs
    [HideInInspector]
    public CAdAdapter _adAdapter;
    
    protected CAdAdapterSelector.AdAdapterType adType;

    void Awake()
    {
        myCollider = GetComponent<Collider2D>();
    }

    void Start()
    {
        _adAdapter = CAdAdapterSelector.Instance.SelectAdType(adType);
    }

    public string ItemId
    {
        get { return _bonusId; }
    }

    public virtual void OpenBox()
    {
        hasHitCharacter = true;

        myCollider.enabled = false;
        _openAnimator.enabled = true;
    }

    /// <summary>
    /// Shows the opened sprite directly, skipping the animator, and grants nothing.
    /// </summary>
    public virtual void ForceOpenBox()
    {
        hasHitCharacter = true;

        myCollider.enabled = false;
        _renderer.sprite = _openedSprite;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<ICharacterReference>() != null) {
            if (!hasHitCharacter) {
                TryOpenBox();
            }
        }
    }

    protected virtual void TryOpenBox()
    {
        _reward = CBonusBoxRewardManager.instance.CreateReward();
        _rewardAmount = _reward.Amount;
        GetReward();
    }

    public void CompleteAd()
    {
        CAdConfirmDialog.instance.CloseDialog();
        GetReward();
    }

    void GetReward()
    {
        var itemManager = CharacterLoader.GetCharacterLoader().character.GetComponent<ItemManager>();

        itemManager.CollectItem(ItemClass.STACKABLE, _reward.Type, _rewardAmount);
        // One unit of the key item _bonusId is collected alongside the reward.
        itemManager.CollectItem(ItemClass.KEY, _bonusId, 1);

        COneSourceSfxManager.Instance.PlaySfx(_openSound);

        OpenBox();

        TimeManager.Instance.Pause();
        StartCoroutine(ShowDialog());
    }

    IEnumerator ShowDialog()
    {
        yield return new WaitForSeconds(_openDelaySec);
        
        CItemAcquiredDialog.instance.ShowDialog(_reward.Type, _rewardAmount);
    }


    public void CancelOpen()
    {
        _adAdapter.OnCompleteAd = null;
        // Resets the hit flag and the collider so the box can be triggered again after a cancelled
        // ad.
        hasHitCharacter = false;
        myCollider.enabled = true;
    }
    
}
