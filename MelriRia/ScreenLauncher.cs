/*
 * Defers creating a screen until it is needed, holding either a prefab name and resource tag,
 * which are loaded through ResourceManager at launch, or a ready prefab, plus a setup action.
 * Launch instantiates the prefab and runs the setup on its Screen component. When the screen
 * closes, onScreenLauncherClose subscribers are told first and the caller's callback second.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MelriRia
{
    public class ScreenLauncher
    {
        string prefabName;
        string resourceRequestTag;
        Action<Screen> setupAction;
        /// <summary>
        /// Set true at the start of Launch and never cleared, so it stays true after the screen
        /// closes.
        /// </summary>
        bool m_wasLaunched;

        GameObject prefabToUse;

        #region properties
        public bool wasLaunched
        {
            get
            {
                return m_wasLaunched;
            }
        }
        #endregion

        #region events
        public event Action onScreenLauncherClose;
        #endregion

        #region constructors

        public ScreenLauncher(string prefabName, string resourceRequestTag, Action<Screen> setupAction)
        {
            m_wasLaunched = false;
            this.prefabName = prefabName;
            this.resourceRequestTag = resourceRequestTag;
            this.setupAction = setupAction;
        }

        public ScreenLauncher(GameObject prefab, Action<Screen> setupAction)
        {
            m_wasLaunched = false;
            this.setupAction = setupAction;
            prefabToUse = prefab;
        }
        #endregion


        #region public methods
        public void Launch(Action onClose)
        {
            m_wasLaunched = true;
            GameObject prefab = null;
            // A prefab given to the constructor takes precedence; without one, the name and tag
            // are used.
            if (prefabToUse == null)
            {
                prefab = ResourceManager.sharedManager.LoadPrefab(prefabName, resourceRequestTag);
            }
            else
            {
                prefab = prefabToUse;
            }
            GameObject screenObject = UnityEngine.Object.Instantiate(prefab);
            // The prefab needs a Screen component, since setup and close handling both use it.
            Screen screen = screenObject.GetComponent<Screen>();
            // Setup runs before the close handler is attached.
            setupAction(screen);
            // Each Launch call creates a new screen and attaches its own handler, so launching
            // twice shows two screens and each one's close is reported separately.
            screen.onClose += delegate (Screen returnScreen)
            {
                if (onScreenLauncherClose != null)
                {
                    onScreenLauncherClose();
                }
                onClose();
            };
            return;
        }
        #endregion
    }
}
