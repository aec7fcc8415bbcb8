/*
 * Turns the loaded scenes into text lines, starting from the root objects that
 * EngineHost.RootObjects gives. All walks every object depth-first in hierarchy order, and Find
 * narrows that walk to active objects of one name. Show writes an indented outline of the active
 * objects that carry UI, or have UI below them, and then hands over to ShowPlay. ShowPlay adds
 * lines for the player, stats, HUD, mobs, loot, mission objects and bonuses, but only when a
 * Player exists.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Altevel;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The screen as text: the active UI objects, and in play the player and the mobs.</summary>
    public static class ScreenText
    {
        /// <summary>Every object of the loaded scenes, inactive ones too.</summary>
        public static IEnumerable<GameObject> All()
        {
            // The roots are reversed before stacking so that the first root is popped first.
            var stack = new Stack<Transform>(EngineHost.RootObjects().Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                // Children are pushed last to first so that child 0 is popped next, which keeps
                // the output in hierarchy order; the walk runs lazily as the caller enumerates.
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    stack.Push(t.GetChild(i));
                }
            }
        }

        /// <summary>The active components of type T on objects with that name (any case).</summary>
        public static IEnumerable<T> Find<T>(string name) where T : Component
        {
            // The name match ignores case, so "play" finds "Play"; objects that lack T give null
            // from GetComponent and are dropped.
            return All().Where(g => g.activeInHierarchy && string.Equals(g.name, name, System.StringComparison.OrdinalIgnoreCase))
                .Select(g => g.GetComponent<T>()).Where(c => c != null);
        }

        public static void Show(TextWriter output)
        {
            // The outline is collected in full before any of it is written.
            var lines = new List<string>();
            foreach (var root in EngineHost.RootObjects())
            {
                Describe(root.transform, 0, lines);
            }
            foreach (var line in lines)
            {
                output.WriteLine(line);
            }
            ShowPlay(output);
        }

        /// <summary>Adds the lines of an active object whose subtree holds UI; false when none.</summary>
        private static bool Describe(Transform t, int depth, List<string> lines)
        {
            var go = t.gameObject;
            // An inactive object hides its whole subtree, because activeInHierarchy is false for
            // every descendant.
            if (!go.activeInHierarchy)
            {
                return false;
            }
            // A placeholder is reserved so that this object's line comes before its children's
            // lines, even though it is only built after them.
            int at = lines.Count;
            lines.Add(null);
            bool ui = false;
            for (int i = 0; i < t.childCount; i++)
            {
                // The |= operator, unlike ||, still describes every remaining child after one has
                // reported UI.
                ui |= Describe(t.GetChild(i), depth + 1, lines);
            }
            var text = go.GetComponent<Text>();
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            var image = go.GetComponent<Image>();
            // Two spaces per level, so depth 2 gets four spaces before the name.
            var line = new string(' ', depth * 2) + go.name;
            if (button != null)
            {
                line += button.IsInteractable() ? " [button]" : " [button, not interactable]";
            }
            if (toggle != null)
            {
                line += toggle.isOn ? " [toggle on]" : " [toggle off]";
            }
            if (image != null && image.sprite != null)
            {
                line += " <" + image.sprite.name + ">";
            }
            if (text != null)
            {
                line += ": \"" + text.text + "\"";
                // Only a non-white colour is shown, each channel to at most two places, e.g. "
                // [color 1 0.5 0]".
                if (text.color != Color.white)
                {
                    line += string.Format(CultureInfo.InvariantCulture, " [color {0:0.##} {1:0.##} {2:0.##}]", text.color.r, text.color.g, text.color.b);
                }
            }
            var bar = go.GetComponent<GuiParameterBar>();
            if (bar != null)
            {
                line += string.Format(CultureInfo.InvariantCulture, " [bar {0:0.##}]", image.fillAmount);
            }
            // Children without UI have already removed their own lines, so only the placeholder is
            // left to drop; an Image counts only when it has a sprite.
            if (!ui && text == null && button == null && toggle == null && bar == null && (image == null || image.sprite == null))
            {
                lines.RemoveRange(at, lines.Count - at);
                return false;
            }
            // The placeholder takes the finished line, and true keeps the ancestors' lines too.
            lines[at] = line;
            return true;
        }

        private static void ShowPlay(TextWriter output)
        {
            // Without a Player, such as in the menus, only the UI outline is written.
            var player = Object.FindObjectOfType<Player>();
            if (player == null)
            {
                return;
            }
            // A null weapon prints "none" for the type and "-" for the ammo.
            var weapon = player.Weapon;
            // The player shoots along the down axis of its graphics.
            output.WriteLine(string.Format(CultureInfo.InvariantCulture,
                "player: health {0:0.#}/{1:0.#}, weapon {2}, ammo {3}, at ({4:0.##}, {5:0.##}), facing ({6:0.##}, {7:0.##})",
                player.Health.CurrentValue, player.GetMaxHealth(),
                weapon != null ? weapon.WeaponType.ToString() : "none", weapon != null ? weapon.Ammo.Value + (weapon.IsReloading ? " (reloading)" : "") : "-",
                Tidy(player.transform.position.x), Tidy(player.transform.position.y),
                Tidy(-player.RotatableGraphics.up.x), Tidy(-player.RotatableGraphics.up.y)));
            // Fire rate shows 0 when there is no weapon.
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "stats: speed {0:0.##}, damage {1:0.##}, fire rate {2:0.##}{3}{4}",
                player.Speed.Amount, player.Damage.Amount, weapon != null ? weapon.CurrentFireRate : 0,
                player.IsInvulnerable ? ", invulnerable" : "", player.IsBulletsPenetrating ? ", penetrating bullets" : ""));
            var health = Object.FindObjectOfType<GUI_Health>();
            var hud = Object.FindObjectOfType<GUI_Weapon>();
            // The HUD line needs both the health and the weapon HUD.
            if (health != null && hud != null)
            {
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "hud: health bar {0:0.##}, ammo bar {1:0.##}, weapon image {2}",
                    health.HealthBar.fillAmount, hud.AmmoBar.fillAmount, hud.WeaponImage.sprite != null ? hud.WeaponImage.sprite.name : "none"));
            }
            foreach (var mob in Object.FindObjectsOfType<MobComponent>())
            {
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "mob: {0} at ({1:0.##}, {2:0.##}), health {3:0.#}",
                    mob.name, Tidy(mob.transform.position.x), Tidy(mob.transform.position.y), Mathf.Max(mob.LifeModule.CurrentHealth, 0)));
            }
            foreach (var loot in Object.FindObjectsOfType<LootPickup>())
            {
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "loot: {0} at ({1:0.##}, {2:0.##})",
                    loot.name.Replace("(Clone)", ""), Tidy(loot.transform.position.x), Tidy(loot.transform.position.y)));
            }
            // The objects a mission's tasks watch.
            var things = Object.FindObjectsOfType<CollectionItem>().Select(i => Thing(i, i.IsCollected ? "carried" : null))
                .Concat(Object.FindObjectsOfType<CollectionTarget>().Select(t => Thing(t, null)))
                .Concat(Object.FindObjectsOfType<KillableMobSpawnerObject>().Select(n => Thing(n, "health " + n.Health)))
                .Concat(Object.FindObjectsOfType<ProtectedObject>().Select(p => Thing(p, "health " + p.Health.Value)))
                .Concat(Object.FindObjectsOfType<RecoverableObject>().Select(r => Thing(r, "health " + (int)r.Health)));
            // Collected items read "carried", targets carry no state, and the others show their
            // health.
            foreach (var thing in things)
            {
                output.WriteLine(thing);
            }
            foreach (var bonus in Object.FindObjectsOfType<GUI_Bonus>())
            {
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "bonus: {0} <{1}>, bar {2:0.##}",
                    bonus.Bonus.GetName(), bonus.BonusImage.sprite.name, bonus.BonusBar.fillAmount));
            }
        }

        private static string Thing(Component thing, string state)
        {
            // A null state adds nothing, so a line reads e.g. "object: Crate at (1.5, -2), health
            // 3".
            return string.Format(CultureInfo.InvariantCulture, "object: {0} at ({1:0.##}, {2:0.##}){3}",
                thing.name, Tidy(thing.transform.position.x), Tidy(thing.transform.position.y), state == null ? "" : ", " + state);
        }

        /// <summary>Rounded to two places, without a negative zero.</summary>
        private static float Tidy(float value)
        {
            // Adding 0f turns a negative zero into positive zero, so -0.004 rounds to -0 and
            // prints as "0", not "-0".
            return (float)System.Math.Round(value, 2) + 0f;
        }
    }
}
