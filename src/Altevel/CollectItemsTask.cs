/*
 * Tracks how many CollectionItem objects in the scene are still outstanding and completes when
 * none remain. Initialize finds them all and sets both counters to that number. It listens to
 * ItemRemoved when IsNeedToPlace is set, and to ItemCollected otherwise. Each event lowers count
 * and raises progress.
 */
using UnityEngine;

namespace Altevel
{
    public class CollectItemsTask : MissionTask
    {
        public bool IsNeedToPlace;
        private int count;
        private float limit;

        public override void Initialize()
        {
            base.Initialize();
            var items = FindObjectsOfType<CollectionItem>();
            limit = count = items.Length;
            foreach (var collectionItem in items)
            {
                if (IsNeedToPlace)
                {
                    collectionItem.ItemRemoved.AddListener(OnItemResult);
                }
                else
                {
                    collectionItem.ItemCollected.AddListener(OnItemResult);
                }
            }
        }

        public override float GetProgress()
        {
            // count is the number of items left, so 5 items with 2 left gives 1 - 0.4 = 0.6, shown
            // as "3 / 5".
            return 1f - Mathf.Clamp01(count/limit);
        }

        public override string GetFormattedProgress()
        {
            return string.Format("{0} / {1}", limit - count, limit);
        }

        private void OnItemResult(CollectionItem obj)
        {
            count--;
            OnProgressChanged();
            if (count == 0)
            {
                State = StateOfTask.Completed;
            }
        }
    }
}
