/*
 * Each call of GetAllUberView reads the achievement tables from the constant and local databases
 * and pairs every AchievData row with its user row and one text by ID; the single-id forms build
 * that whole list and then pick one, and the parameterless forms use the current localisation
 * culture.
 */
namespace GameSystems.Achievements
{
    using System.Collections.Generic;
    using System.Linq;
    using Altevel;
    using GameSystems.Achievements.Data;
    using UnityEngine;

    /// <summary>
    /// An achievement's fixed data, the player's state of it and its text in one language, joined.
    /// </summary>
    public class AchievUberView
    {
        public int ID;
        public AchievData Data;
        public AchievUserData UserData;
        private AchievText text;

        public Sprite GetSprite()
        {
            // Data.Sprite is a Resources path; a missing asset gives null.
            return Resources.Load<Sprite>(Data.Sprite);
        }

        public string GetTitle()
        {
            return text.Title;
        }

        public string GetDescription()
        {
            return text.Description;
        }

        public static AchievUberView GetUberView(int id)
        {
            return GetUberView(id, Lean.LocalizationInfo.CurrentCulture);
        }

        public static AchievUberView GetUberView(int id, string culture)
        {
            // Throws when no achievement has the id.
            return GetAllUberView(culture).First(view => view.ID == id);
        }

        public static List<AchievUberView> GetAllUberView()
        {
            return GetAllUberView(Lean.LocalizationInfo.CurrentCulture);
        }

        /// <summary>
        /// Every achievement; the text is in the culture, else in the first language it has.
        /// </summary>
        public static List<AchievUberView> GetAllUberView(string culture)
        {
            var service = Singleton<SqLite.SqDataService>.Instance;
            var constDb = service.GetConnection(Globals.CONST_DB_NAME, true);
            var users = service.GetConnection(Globals.LOCAL_DB_NAME, false).Table<AchievUserData>().ToList();
            var texts = constDb.Table<AchievText>().ToList();
            // Each achievement needs a user row and at least one text row, or First throws.
            // OrderBy is stable, so with culture "de" and texts stored en then ru, en is picked.
            return constDb.Table<AchievData>().ToList().Select(data => new AchievUberView
            {
                ID = data.ID,
                Data = data,
                UserData = users.First(user => user.ID == data.ID),
                text = texts.Where(t => t.ID == data.ID).OrderBy(t => t.Culture == culture ? 0 : 1).First(),
            }).ToList();
        }
    }
}
