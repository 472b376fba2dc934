/*
 * Tracks which tutorial step the player is on, saves it by enum name in PlayerPrefs, and drives
 * the steps through a coroutine. Awake restores the saved step, and StartTutorial launches
 * PlayTutorial once. PlayTutorial shows each step's message, reports start and completion through
 * the stored callbacks, and then waits for other code to advance the step with Next. The order of
 * TutorialScene values matters: IsCompleted and IsGame compare steps numerically, and Next adds
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace JALRERA.Manager
{
    public class TutorialManager : SingletonMonoBehaviour<TutorialManager>
    {
        private static string KeyTutorialScene = "Key_TutorialScene";

        [SerializeField]
        TutorialScene _currentScene;

        public static TutorialScene CurrentScene
        {
            get
            {
                return SingletonMonoBehaviour<TutorialManager>.instance._currentScene;
            }
            set
            {
                SingletonMonoBehaviour<TutorialManager>.instance._currentScene = value;
            }
        }

        public static int CurrentSceneIndex
        {
            get
            {
                return (int)TutorialManager.CurrentScene;
            }
        }

        public static bool IsStarted
        {
            get;
            private set;
        }

        public static bool IsCompleted
        {
            get
            {
                // Relies on enum order: Completed and any value declared after it count as
                // completed.
                return TutorialScene.Completed <= TutorialManager.CurrentScene;
            }
        }

        public static bool IsInitialize
        {
            get
            {
                return TutorialScene.Initialize == TutorialManager.CurrentScene;
            }
        }

        public static bool IsGame
        {
            get
            {
                // True for every step from NoticeCard through SelectEvent inclusive, by enum
                // order.
                return TutorialScene.NoticeCard <= TutorialManager.CurrentScene && TutorialManager.CurrentScene <= TutorialScene.SelectEvent;
            }
        }

        System.Action<TutorialScene> _onSceneStart;
        System.Action<TutorialScene> _onSceneComplete;

        /// <summary>
        /// Restores the step from its saved name. A missing key yields Initialize. A stored name
        /// that does not parse is logged and also falls back to Initialize.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            string scene = PlayerPrefs.GetString(KeyTutorialScene, TutorialScene.Initialize.ToString("G"));
            try
            {
                _currentScene = (TutorialScene)System.Enum.Parse (typeof(TutorialScene), scene);
            }
            catch (System.SystemException e)
            {
                Debug.Log(e.ToString());
                _currentScene = TutorialScene.Initialize;
            }
        }

        void Start()
        {
            IsStarted = false;
        }

        /// <summary>
        /// Saves the current step on quit. Once Completed has been stored, the saved value is left
        /// alone, so no earlier step can overwrite it.
        /// </summary>
        void OnApplicationQuit()
        {
            if(PlayerPrefs.GetString(KeyTutorialScene, TutorialScene.Initialize.ToString("G")) !=  TutorialScene.Completed.ToString("G"))
                PlayerPrefs.SetString(KeyTutorialScene, _currentScene.ToString());
        }

        /// <summary>
        /// Applies the same save rule when going to the background. Resuming writes nothing.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if(pauseStatus)
            {
                if(PlayerPrefs.GetString(KeyTutorialScene, TutorialScene.Initialize.ToString("G")) !=  TutorialScene.Completed.ToString("G"))
                    PlayerPrefs.SetString(KeyTutorialScene, _currentScene.ToString());
            }
        }

        /// <summary>
        /// Adds one to the underlying value, so steps must be declared in play order.
        /// </summary>
        public static void Next()
        {
            var next = TutorialManager.CurrentSceneIndex + 1;
            TutorialManager.CurrentScene = (TutorialScene)next;
        }

        /// <summary>
        /// Advances only while the caller's step is still current. If two callers finish the same
        /// step, the tutorial moves on only once.
        /// </summary>
        public static void Next(TutorialScene scene)
        {
            if(scene == TutorialManager.CurrentScene)
                TutorialManager.Next();
        }

        public static Google2u.TutorialsRow TurotialsRow ()
        {
            // Looks up the row whose _Scene equals the current step's integer value.
            return Google2u.Tutorials.Instance.Rows.Find((t) => t._Scene == CurrentSceneIndex);
        }

        /// <summary>
        /// If the tutorial is already completed, onSceneComplete is called at once with Completed
        /// and no coroutine starts. Otherwise the callbacks replace any earlier ones. The first
        /// call starts PlayTutorial, and later calls only jump the current step, which the running
        /// loop picks up when its wait sees the change.
        /// </summary>
        public static void StartTutorial(TutorialScene startScene, Action<TutorialScene> onSceneStart, Action<TutorialScene> onSceneComplete)
        {
            if(TutorialManager.IsCompleted == false)
            {
                SingletonMonoBehaviour<TutorialManager>.instance._onSceneStart = onSceneStart;
                SingletonMonoBehaviour<TutorialManager>.instance._onSceneComplete = onSceneComplete;

                if (IsStarted == false)
                {
                    IsStarted = true;
                    SingletonMonoBehaviour<TutorialManager>.instance.StartCoroutine(SingletonMonoBehaviour<TutorialManager>.instance.PlayTutorial(startScene));
                }
                else
                {
                    TutorialManager.CurrentScene = startScene;
                }
            }
            else
            {
                onSceneComplete(TutorialScene.Completed);
            }
        }

        /// <summary>
        /// Each pass resets the pickup UI, shows the step's message, calls the start callback,
        /// waits for the message to close, and calls the complete callback. It then waits until
        /// CurrentScene changes. Once the step reaches Completed the loop ends, and the complete
        /// callback is called one last time with that step.
        /// </summary>
        IEnumerator PlayTutorial(TutorialScene startScene)
        {
            TutorialManager.CurrentScene = startScene;

            bool waitMessage = false;
            while (TutorialManager.IsCompleted == false)
            {
                var scene = TutorialManager.CurrentScene;
                waitMessage = true;

                UIManager.ResetPickupUI ();

                UIManager.ShowTutorial(() =>
                {
                    waitMessage = false;
                });

                if (_onSceneStart != null) _onSceneStart(scene);
                while (waitMessage) yield return null;

                if (_onSceneComplete != null) _onSceneComplete(scene);
                while (scene == TutorialManager.CurrentScene) yield return null;
            }

            if (_onSceneComplete != null) _onSceneComplete (TutorialManager.CurrentScene);

            yield return null;
        }
    }
}
