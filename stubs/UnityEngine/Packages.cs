// Stand-in for the Unity packages the game's scripts use (events, UI, TextMeshPro, Tilemaps,
// scene management), not their own code: only the members that the scripts and the example call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : Component
    {
        public float fillAmount = 1;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }
}

namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Component
    {
        public SpriteMaskInteraction maskInteraction;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Present so the scripts' using compiles; the game loads no scenes.
    /// </summary>
    public static class SceneManager
    { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
