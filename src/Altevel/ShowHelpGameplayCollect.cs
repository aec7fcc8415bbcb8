/*
 * Collection hint in three steps: Show posts TakeCollectionItem, the first ItemCollected from any
 * item swaps to PlaceCollectionItem and enables CollectionTargets, and the first ItemPlaced on any
 * target disables them and posts CollectRestOfItems. Each step removes its own handler from all
 * senders and subscribes the next, so every step fires once. Items and targets are those present
 * at Awake.
 */
using Altevel;
using Lean;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ShowHelpGameplayCollect : ShowGameplayHelpBase
    {
        public GameObject[] CollectionTargets;
        private CollectionItem[] items;
        private CollectionTarget[] targets;

        protected override void Awake()
        {
            base.Awake();

            if (!Check()) return;

            items = FindObjectsOfType<CollectionItem>();
            targets = FindObjectsOfType<CollectionTarget>();

            foreach (CollectionItem item in this.items)
            {
                item.ItemCollected.AddListener(CollectionItem_ItemCollected);
            }
        }

        public override void Show()
        {
            base.Show();
            var text = LeanLocalization.GetTranslationText(LocalizationKeys.TakeCollectionItem);
            // A visible time of int.MaxValue seconds with zero fade leaves this text in place
            // until the next SetText, which stops the earlier coroutines.
            helpText.SetText(text, int.MaxValue, 0f);
        }

        void CollectionItem_ItemCollected(CollectionItem obj)
        {
            foreach (CollectionItem item in items)
            {
                item.ItemCollected.RemoveListener(CollectionItem_ItemCollected);
            }

            foreach (var target in targets)
            {
                // Placement is only listened for after a first pickup, so a target cannot advance
                // the hint before then.
                target.ItemPlaced += CollectionTarget_ItemPlaced;
            }

            foreach (var collectionTarget in CollectionTargets)
            {
                collectionTarget.gameObject.SetActive(true);
            }

            Hide();
            helpText.SetText(LeanLocalization.GetTranslationText(LocalizationKeys.PlaceCollectionItem), int.MaxValue, 0f);
        }

        void CollectionTarget_ItemPlaced(CollectionTarget obj)
        {
            foreach (var target in targets)
            {
                target.ItemPlaced -= CollectionTarget_ItemPlaced;
            }

            foreach (var collectionTarget in CollectionTargets)
            {
                collectionTarget.gameObject.SetActive(false);
            }

            helpText.SetText(LeanLocalization.GetTranslationText(LocalizationKeys.CollectRestOfItems), TextVisibleTime, TextFadeTime);
        }
    }
}
