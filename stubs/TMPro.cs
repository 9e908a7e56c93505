// Stand-in for TextMeshPro, not the package itself: a text that prints what it shows.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        string current;
        Color tint;

        public string text
        {
            get { return current; }
            set { Engine.Show(ref current, value, gameObject.name + " text"); }
        }

        public Color color
        {
            get { return tint; }
            set { Engine.Show(ref tint, value, gameObject.name + " colour"); }
        }
    }
}
