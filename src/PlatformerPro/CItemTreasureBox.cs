/*
 * A treasure box whose collected item opens it with an animation and, after _openDelaySec, shows
 * the acquired dialog. If _target and _message are both set, the box hooks the dialog's close
 * event for that one showing and sends _message to _target when the dialog closes. ForceOpenBox is
 * the quiet path: it shows the opened sprite without sound, dialog or achievement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PlatformerPro
{
    public class CItemTreasureBox : CItemBoxHasItem
    {
        [HideInInspector]
        public override EItemBoxType BoxType {
            get {
                return EItemBoxType.TREASURE;
            }
        }

        public SpriteRenderer _renderer;

        public Sprite _openedSprite;

        public Animator _openAnimator;

        public AudioClip _openSound;

        public float _openDelaySec;

        public GameObject _target;

        public string _message;

        protected override void Init()
        {
            // Missing references are filled from children before base.Init subscribes to _item,
            // which needs _item to be set.
            _item = _item ?? GetComponentInChildren<Item>();
            _renderer = _renderer ?? GetComponentInChildren<SpriteRenderer>();

            if (_openedSprite == null) {
                Debug.LogError("_openedSprite cannot be null");
            }

            base.Init();
        }

        public override void OpenBox()
        {
            base.OpenBox();
            _openAnimator.enabled = true;
            CItemBoxLoader.instance.UnlockBoxAchievement();
        }

        public override void ForceOpenBox()
        {
            base.ForceOpenBox();
            _renderer.sprite = _openedSprite;
        }

        protected override void HandleCollectItem(object sender, ItemEventArgs e)
        {
            base.HandleCollectItem(sender, e);

            COneSourceSfxManager.Instance.PlaySfx(_openSound);
            TimeManager.Instance.Pause();
            StartCoroutine(ShowDialog());
        }

        IEnumerator ShowDialog()
        {
            yield return new WaitForSeconds(_openDelaySec);

            if (_target != null && !string.IsNullOrEmpty(_message)) {
                CItemAcquiredDialog.instance.CloseDialogEvent += OnCloseDialogEvent;
            }
            CItemAcquiredDialog.instance.ShowDialog(_item.type, 0);
        }

        protected void OnCloseDialogEvent()
        {
            // Unsubscribes first so the handler runs once per showing. DontRequireReceiver means a
            // target without a matching method is ignored.
            CItemAcquiredDialog.instance.CloseDialogEvent -= OnCloseDialogEvent;
            _target.SendMessage(_message, SendMessageOptions.DontRequireReceiver);
        }

    }
}
