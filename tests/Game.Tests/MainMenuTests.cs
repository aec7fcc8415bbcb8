/*
 * Drives the main menu through typed commands on a GameFixture and checks the printed screen: the
 * buttons at start, the settings toggles and their effect on the audio pause, the language switch,
 * the way from Play into the map and the battle zone, and the closing of a popup. Each test owns
 * one fixture in a using block, so the game is torn down even when an assertion fails. Restart
 * stands for a new run of the game. Anything meant to be kept must come back from the save, so
 * state that a new process would lose is reset by hand before it.
 */
using Altevel;
using Lean;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs of the main menu, each through the typed commands of the start.</summary>
    public class MainMenuTests
    {
        [Fact]
        public void StartShowsTheMenuButtons()
        {
            using (var game = new GameFixture())
            {
                // Run returns the text printed for its commands; show prints each element of the
                // screen as its name with its kind in brackets.
                var screen = game.Run("show");
                Assert.Contains("Play [button]", screen);
                Assert.Contains("Settings [button]", screen);
            }
        }

        [Fact]
        public void SettingsAreKeptAcrossARestartAndSoundOffMutes()
        {
            using (var game = new GameFixture())
            {
                // A fresh game starts with sound and vibration on and autoaim and blood off; the
                // next Run flips every toggle once.
                var screen = game.Run("tap Settings", "show");
                Assert.Contains("Sound [toggle on]", screen);
                Assert.Contains("Vibration [toggle on]", screen);
                Assert.Contains("Autoaim [toggle off]", screen);
                Assert.Contains("Blood [toggle off]", screen);
                game.Run("toggle Sound", "toggle Vibration", "toggle Autoaim", "toggle Blood");
                // Turning Sound off pauses the AudioListener, the global audio switch.
                Assert.True(AudioListener.pause);

                AudioListener.pause = false; // a new process starts unpaused
                game.Restart();
                screen = game.Run("tap Settings", "show");
                Assert.Contains("Sound [toggle off]", screen);
                Assert.Contains("Vibration [toggle off]", screen);
                Assert.Contains("Autoaim [toggle on]", screen);
                Assert.Contains("Blood [toggle on]", screen);
                // After the restart the loaded Sound setting pauses the audio again, and turning
                // it back on lifts the pause.
                Assert.True(AudioListener.pause);
                game.Run("toggle Sound");
                Assert.False(AudioListener.pause);
            }
        }

        [Fact]
        public void LanguageCyclesAndIsKeptAcrossARestart()
        {
            using (var game = new GameFixture())
            {
                var first = LocalizationInfo.CurrentCulture;
                // The tip is read through the localization library in the current language, so the
                // screen can be compared whatever language the fixture starts in.
                var tip = LeanLocalization.GetTranslationText(Host.MainMenuScene.Tip);
                Assert.Contains("Tip: \"" + tip + "\"", game.Run("show"));
                Assert.Contains("Language [button] <" + first + ">", game.Run("tap Settings", "show"));
                // Each Language tap moves to the next culture, and the button shows that culture
                // in angle brackets.
                var screen = game.Run("tap Language", "show");
                var second = LocalizationInfo.CurrentCulture;
                Assert.NotEqual(first, second);
                Assert.Contains("Language [button] <" + second + ">", screen);

                LocalizationInfo.CurrentCulture = first; // a new process starts in the first language
                game.Restart();
                Assert.Equal(second, LocalizationInfo.CurrentCulture);
                var translated = LeanLocalization.GetTranslationText(Host.MainMenuScene.Tip);
                // A different tip text shows that the translations were loaded for the restored
                // culture, not just its name.
                Assert.NotEqual(tip, translated);
                Assert.Contains("Tip: \"" + translated + "\"", game.Run("show"));

                game.Run("tap Settings");
                // Tapping round the list must come back to the first language; more than nine taps
                // means the cycle never closes.
                for (int i = 1; LocalizationInfo.CurrentCulture != first; i++)
                {
                    Assert.True(i < 10, "the languages do not come round");
                    game.Run("tap Language");
                }
            }
        }

        [Fact]
        public void PlayOpensTheModesWhichLoadTheMapAndTheBattleZone()
        {
            using (var game = new GameFixture())
            {
                // Play opens the mode popup; Missions loads the map scene and Menu goes back to
                // the main menu.
                Assert.Contains("popup opened: [Popup]SelectMode", game.Run("tap Play"));
                Assert.Contains("scene: " + AmSceneManager.MapScene, game.Run("tap Missions"));
                Assert.Contains("scene: " + AmSceneManager.MainMenuScene, game.Run("tap Menu"));
                game.Run("tap Play");
                // On a fresh game the battle zone is that of the first location: L1 followed by
                // the battle-zone suffix.
                Assert.Contains("scene: L1" + AmSceneManager.BattlezoneSuffix, game.Run("tap Battlezone"));
                // The battle zone is left through the pause menu.
                Assert.Contains("scene: " + AmSceneManager.MainMenuScene, game.Run("tap Pause", "tap Menu"));
                Assert.Contains("Play [button]", game.Run("show"));
            }
        }

        [Fact]
        public void APopupClosesThroughItsCloseButton()
        {
            using (var game = new GameFixture())
            {
                Assert.Contains("popup opened: [Popup]Settings", game.Run("tap Settings"));
                Assert.Contains("Sound [toggle", game.Run("show"));
                // A popup is printed by its object name with the [Popup] prefix, both when it
                // opens and when it closes.
                Assert.Contains("popup closed: [Popup]Settings", game.Run("tap Close"));
                Assert.DoesNotContain("Sound [toggle", game.Run("show"));
            }
        }
    }
}
