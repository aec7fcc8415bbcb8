/*
 * A pickup that changes a player stat, and a helper that folds a list of such modifiers into one
 * value. Activate sets Owner and registers with it; disabling the object removes the modifier from
 * that owner again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSystems.Effects;

namespace GameSystems.Effects
{
    public class StatModifier : Modifier, IBonus, IMonoInterface, IPlayerActivatable
    {
        public TypeOfStat Stat;
        public string Name;

        public PlayerComponent Owner
        {
            get;
            protected set;
        }

        protected virtual void OnDisable()
        {
            if (Owner != null)
            {
                Owner.Remove(this);
            }
        }

        /// <summary>
        /// The running value goes through each modifier for the requested stat in list order, while
        /// each one also receives the untouched original. An empty list or no match returns
        /// original.
        /// </summary>
        public static float GetModificatedValue(TypeOfStat stat, List<StatModifier> modifiers, float original)
        {
            float modificatedValue = original;

            foreach (StatModifier pickup in modifiers)
            {
                if (pickup.Stat != stat)
                {
                    continue;
                }
                pickup.Modify(original, ref modificatedValue, false);
            }
            return modificatedValue;
        }

        public virtual void Activate(PlayerComponent player)
        {
            // Owner is set before Pick, so OnDisable can later find the owner to remove from.
            Owner = player;
            Owner.Pick(this);
            if (!this.gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }

        public string GetName()
        {
            return Name;
        }

        GameObject IMonoInterface.gameObject
        {
            get
            {
                return base.gameObject;
            }
        }
    }
}
