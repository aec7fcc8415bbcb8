/*
 * Builds and fills the scrolling grid of achievement buttons. Awake creates the popup and one
 * button per achievement view. Each OnEnable sorts unlocked achievements by unlock time, puts
 * locked ones after them, fills the buttons, and computes a scroll offset. The next Update applies
 * that offset once. ScaleContent resizes the grid's RectTransform to fit the button count.
 * OnAwake, LoadItemPrefab and OnCreateItem are hooks subclasses override.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using GameSystems.Achievements;
using UnityEngine;
using Assets.Scripts.GameSystems.GUI;

namespace GameSystems
{
	public class GUI_Achievements : MonoBehaviour
	{
		private const string GUI_Achievement_PREFAB = "AchievementButton";
        private const string AchievementPopup_PREFAB = "AchievementsPopup";
		public List<GUI_Achievement> GuiAchievements = new List<GUI_Achievement>();
		public GridLayoutGroup Content;
        [SerializeField]
        private Scrollbar scrollbar;
        public bool IsInvertScrollValue;
        /// <summary>
        /// This is the minimum number of unlocked achievements before the scroll offset moves off
        /// its start value.
        /// </summary>
        public int ReferenceAchievCount = 1;
        /// <summary> Всплывающий GUI. </summary>
        private GUI_AchievementPopup AchPopup;
        private bool isInitialized = false;
        /// <summary>
        /// The offset is computed in OnEnable and applied in Update while isInitialized is false.
        /// </summary>
        private float offset;
		
		private void Awake()
		{
            this.OnAwake();
			
            var allUberViews = AchievUberView.GetAllUberView();
            // One button per achievement view is created, which SetAchievementsData relies on when
            // it indexes GuiAchievements by view position.
            this.CreateItems(allUberViews.Count);   
		}

        /// <summary>
        /// При пробуждении.
        /// </summary>
        protected virtual void OnAwake()
        {
            // создать всплывающее окно.
            GUI_AchievementPopup popupPrefab = Resources.Load<GUI_AchievementPopup>(AchievementPopup_PREFAB);
            this.AchPopup = Instantiate(popupPrefab);
        }

        protected virtual void OnEnable()
        {
            this.isInitialized = false;
            var allAchievUberView = AchievUberView.GetAllUberView();
            
            // Badge 0 marks an achievement as locked. Unlocked ones come first, oldest unlock
            // first, and locked ones are appended later in original order.
            var achieves = allAchievUberView
                .Where(achievementUberView => achievementUberView.UserData.Badge != 0)
                .OrderBy(achievementUberView => achievementUberView.UserData.UnlockTimeStamp)
                .ToList();

            var lockedAchievs = allAchievUberView
                .Where(achievementUberView => achievementUberView.UserData.Badge == 0)
                .ToList();
            
            // посчитать и задать скрол.
            this.offset = 0;
            if (achieves.Count >= (this.ReferenceAchievCount))
            {
                // With 5 of 20 unlocked, the offset is 0.25, and 0.75 after inversion. Below
                // ReferenceAchievCount it stays 0, or becomes 1 when inverted.
                this.offset = (float)achieves.Count / allAchievUberView.Count;
            }
            this.offset = Mathf.Clamp01(this.offset);
            if (this.IsInvertScrollValue)
            {
                this.offset = 1 - this.offset;
            }

            achieves.AddRange(lockedAchievs);
            SetAchievementsData(achieves);
        }

        protected virtual void Update()
        {
            if (!this.isInitialized)
            {
                // This runs once after each enable, because SetScrollPosition sets isInitialized.
                this.SetScrollPosition(offset);
            }
        }

        /// <summary>
        /// Задать позицию ползунка скрола.
        /// </summary>
        /// <param name="pos">Процент процесса.</param>
        private void SetScrollPosition(float pos)
        {
            // The scrollbar is looked up among the children only when none is assigned.
            if (scrollbar == null)
                scrollbar = GetComponentInChildren<Scrollbar>();
            if (scrollbar != null)
                scrollbar.value = pos;
            // The flag is set even when no scrollbar exists, so Update stops trying.
            this.isInitialized = true;
        }

		protected void SetAchievementsData(List<AchievUberView> views)
		{
			// GuiAchievements must hold at least views.Count items. Buttons past the list are
			// deactivated below.
			for (int i = 0; i < views.Count; i++)
			{
				GUI_Achievement guiAchievement = GuiAchievements[i];
				guiAchievement.gameObject.SetActive(true);

                // ProgressImage is optional per button.
                if (guiAchievement.ProgressImage != null)
                {
                    guiAchievement.ProgressImage.fillAmount = views[i].UserData.CurrentProgress;
                }
				guiAchievement.View = views[i];
				guiAchievement.Image.sprite = views[i].GetSprite();
			}

			for (int i = views.Count; i < GuiAchievements.Count; i++)
			{
				GuiAchievements[i].gameObject.SetActive(false);
			}
		}

        protected virtual GUI_Achievement LoadItemPrefab()
        {
            return Resources.Load<GUI_Achievement>(GUI_Achievement_PREFAB);
        }

        protected void CreateItems(int count)
        {
            // Items are only ever added, never removed, and ScaleContent runs only when new ones
            // were created.
            if (GuiAchievements.Count < count)
            {
                GUI_Achievement prefab = this.LoadItemPrefab();
                for (int i = GuiAchievements.Count; i < count; i++)
                {
                    GUI_Achievement achievementButton = Instantiate(prefab);
                    achievementButton.transform.SetParent(Content.transform);
                    // SetParent keeps world transform by default, so the local scale is reset to
                    // match the grid.
                    achievementButton.transform.localScale = Vector3.one;

                    this.OnCreateItem(achievementButton);

                    achievementButton.gameObject.SetActive(true);
                    GuiAchievements.Add(achievementButton);
                }

                ScaleContent();
            }
        }

        /// <summary>
        /// При создании нового элемента.
        /// </summary>
        /// <param name="item">Элемент.</param>
        protected virtual void OnCreateItem(GUI_Achievement item)
        {
            // The lambda captures this item, so a click shows the clicked achievement in the
            // shared popup.
            item.Button.onClick.AddListener(
                () =>
                {
                    this.AchPopup.SetData(item);
                    this.AchPopup.gameObject.SetActive(true);
                });
        }

        private void ScaleContent()
		{
			float width = Content.cellSize.x;
			float height = Content.cellSize.y;

			RectTransform contentRt = Content.GetComponent<RectTransform>();
			
			switch (Content.constraint)
			{
				case GridLayoutGroup.Constraint.Flexible:
				{
					if (Content.startAxis == GridLayoutGroup.Axis.Horizontal)
					{
						width = contentRt.rect.width;
						// Example: a 500 wide content with 100 cells and 20 spacing fits 4
						// columns. Height then fits all cells in rows of 4: 10 cells need 3 rows.
						int neededColCount = Mathf.FloorToInt(width / (Content.cellSize.x + Content.spacing.x));
						// A zero count means the content is narrower than one cell; height then
						// keeps cellSize.y.
						if (neededColCount != 0)
						{
							height = (Content.cellSize.y + Content.spacing.y) * Mathf.CeilToInt(GuiAchievements.Count * 1.0f / neededColCount) - Content.spacing.y;
						}
					}
					else
					{
						height = contentRt.rect.height;
						// This mirrors the horizontal case: rows that fit the content height
						// decide how many columns, and so the width.
						int neededRowCount = Mathf.FloorToInt(height / (Content.cellSize.y + Content.spacing.y));
						if (neededRowCount != 0)
						{
							width = (Content.cellSize.x + Content.spacing.x) * Mathf.CeilToInt(GuiAchievements.Count * 1.0f / neededRowCount) - Content.spacing.x;
						}
					}
					break;
				}
				case GridLayoutGroup.Constraint.FixedColumnCount:
				{
					width = (Content.cellSize.x + Content.spacing.x) * Content.constraintCount - Content.spacing.x;
					// calculate rows
					int neededRowCount = Mathf.FloorToInt(GuiAchievements.Count * 1.0f / Content.constraintCount);
					if (GuiAchievements.Count % Content.constraintCount != 0)
					{
						neededRowCount++;
					}
					height = neededRowCount * (Content.cellSize.y + Content.spacing.y) - Content.spacing.y;
					break;
				}
				case GridLayoutGroup.Constraint.FixedRowCount:
				{
					height = (Content.cellSize.y + Content.spacing.y) * Content.constraintCount - Content.spacing.y;
					// calculate columns
					int neededColCount =
						Mathf.FloorToInt(GuiAchievements.Count * 1.0f / Content.constraintCount);

					if (GuiAchievements.Count % Content.constraintCount != 0)
					{
						neededColCount++;
					}
					width = neededColCount * (Content.cellSize.x + Content.spacing.x) - Content.spacing.x;
					break;
				}
			}

			// Both axes are set around the current anchors, so the scroll view sees the new
			// content extent.
			contentRt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
			contentRt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		}
	}
}
