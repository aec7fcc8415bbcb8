/*
 * Shows queued achievement-unlock notices one after another. AchievementManager's
 * AchievementUnlocked event feeds achievQueue, and ProcessAchievQueue starts
 * LifitimeCycleCoroutime only when isAnimatorBusy is false. Each coroutine run takes one
 * achievement off the queue, plays the show animation, sets the fading flag, and waits. It then
 * either starts the next run or hides the object. Show and Hide keep the object's active state and
 * isAnimatorBusy in step.
 */
using System.Collections;
using System.Collections.Generic;
using GameSystems;
using UnityEngine;
using UnityEngine.UI;
using GameSystems.Achievements;
using Altevel;


namespace Assets.Scripts.GameSystems.GUI
{
    /// <summary>
    /// Оповещение о новом достижении!
    /// </summary>
    public class GUI_ReceiveAchievement : MonoBehaviour
    {
        /// <summary>
        /// Duration is the whole on-screen time per achievement, fade included: with 2 and 1, the
        /// show phase lasts 1 second and the fading phase 1 second.
        /// </summary>
        public float Duration = 2.0f;
        public float FadeTime = 1.0f;

        private Animator achievAnimator;
        public Animator AchievAnimator
        {
            get
            {
                return this.GetComponent(ref this.achievAnimator);
            }
        }

        /// <summary>
        /// Иконка достижения.
        /// </summary>
        public Image AchIcon;
        /// <summary>
        /// Описание достижения.
        /// </summary>
        public Text AchDescription;

        /// <summary>
        /// В данный момент анимация показа играется.
        /// </summary>
        private bool isAnimatorBusy = false;

        /// <summary>
        /// Очередь достижений.
        /// </summary>
        private readonly Queue<IAchievement> achievQueue = new Queue<IAchievement>();

        private void Awake()
        {
            // Subscribing happens before Hide deactivates the object, so unlocks still arrive
            // while the notice is hidden.
            Singleton<AchievementManager>.Instance.AchievementUnlocked += this.Instance_AchievementUnlocked;

            this.Hide();
        }

        private void OnDestroy()
        {
            // Instance is touched only when IsExist reports the manager present.
            if (Singleton<AchievementManager>.IsExist())
            {
                Singleton<AchievementManager>.Instance.AchievementUnlocked -= this.Instance_AchievementUnlocked;
            }
        }

        /// <summary>
        /// Событие получения достижения.
        /// </summary>
        /// <param name="args">Новое достижение.</param>
        private void Instance_AchievementUnlocked(IAchievement args)
        {
            this.achievQueue.Enqueue(args);

            // While a notice is playing, isAnimatorBusy is true, so a new unlock is only queued
            // and waits for the running coroutine to reach it.
            this.ProcessAchievQueue();
        }

        private void ProcessAchievQueue()
        {
            // StartCoroutine needs an active GameObject, so the object is switched on first.
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }

            // анимация неактивна!
            if (!this.isAnimatorBusy)
            {
                this.StopCoroutine(this.LifitimeCycleCoroutime());
                // A coroutine runs up to its first yield inside StartCoroutine, so Show sets
                // isAnimatorBusy before this call returns.
                this.StartCoroutine(this.LifitimeCycleCoroutime());
            }
        }

        private void Show()
        {
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            this.isAnimatorBusy = true;
        }

        private void Hide()
        {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
            this.isAnimatorBusy = false;
        }

        /// <summary>
        /// Рутина жизненого цикла показаывемого достижения!
        /// </summary>
        /// <returns>IEnumerator интерфейс.</returns>
        private IEnumerator LifitimeCycleCoroutime()
        {
            this.Show();

            // The queue is non-empty here because every run starts right after an Enqueue or after
            // a Count check above zero.
            var achiev = this.achievQueue.Dequeue();

            // показать!
            this.AchDescription.text = achiev.GetTitle();
            this.AchIcon.sprite = achiev.GetSprite();
            this.AchievAnimator.SetBool(Globals.ANIMATION_IS_FADING_HASH, false);
            this.AchievAnimator.Play("AchievementShow");

            // ждать програтывания.
            yield return new WaitForSeconds(this.Duration - this.FadeTime);
            
            this.AchievAnimator.SetBool(Globals.ANIMATION_IS_FADING_HASH, true);

            yield return new WaitForSeconds(this.FadeTime);

            // Clearing the flag lets ProcessAchievQueue start a fresh run for the next achievement
            // while the object stays active.
            if (this.achievQueue.Count > 0)
            {
                // есть достижение для игрока!
                this.isAnimatorBusy = false;
                this.ProcessAchievQueue();
            }
            else
            {
                this.Hide();
            }
        }
    }
}
