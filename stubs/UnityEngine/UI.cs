// Stand-in for the Unity engine's UI: a Text and an Image with its fill.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The game's scripts name this namespace without using any of its types.
    internal class Social { }
}
