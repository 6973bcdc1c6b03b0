/*
 * Engine stand-in, not the engine, and no renderer: GUI calls and enabled GUITextures are recorded
 * as what the frame drew, for the host to read; a GUI button is pressed by a touch that begins and
 * lifts on it. Textures are blank placeholders with a name and a size.
 */
using System.Collections.Generic;

namespace UnityEngine {
    public class Texture : Object {
        public int width;
        public int height;
    }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }

        public void SetPixel(int x, int y, Color color) {
        }

        public void Apply() {
        }
    }

    public class GUISkin : Object {
    }

    public class GUIElement : Behaviour {
        public Rect pixelInset;

        // The screen rectangle, from the bottom left: the transform's x and y place its centre as a
        // fraction of the screen, its scale sizes it as a fraction of the screen, and the inset
        // adds pixels.
        internal Rect pixelRect {
            get {
                var p = transform.position;
                var s = transform.localScale;
                return new Rect((p.x - s.x / 2) * Screen.width + pixelInset.x, (p.y - s.y / 2) * Screen.height + pixelInset.y,
                                s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
            }
        }

        public bool HitTest(Vector3 screenPosition) { return pixelRect.Contains(screenPosition); }
    }

    public class GUITexture : GUIElement {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    // One thing a frame drew; the rectangle counts from the top left.
    public class Drawn {
        public readonly string kind;
        public readonly Rect rect;
        public readonly string text;
        public readonly string skin;
        public readonly float alpha;

        public Drawn(string kind, Rect rect, string text, GUISkin skin, float alpha) {
            this.kind = kind;
            this.rect = rect;
            this.text = text;
            this.skin = skin ? skin.name : "";
            this.alpha = alpha;
        }

        public override string ToString() {
            return string.Format("{0} \"{1}\" {2} skin {3} alpha {4:0.00}", kind, text.Replace("\n", " / "), rect, skin, alpha);
        }
    }

    public static class GUI {
        public static GUISkin skin;
        public static Color color = Color.white;

        static void Draw(string kind, Rect position, string text) {
            Engine.drawn.Add(new Drawn(kind, position, text, skin, color.a));
        }

        static bool Inside(Rect position, Vector2 touch) {
            return position.Contains(new Vector2(touch.x, Screen.height - touch.y));
        }

        public static void Label(Rect position, string text) { Draw("Label", position, text); }
        public static void Box(Rect position, string text) { Draw("Box", position, text); }
        public static void DrawTexture(Rect position, Texture image) { Draw("DrawTexture", position, image ? image.name : ""); }

        // The buttons a touch began on; the engine clears it when a touch begins.
        internal static readonly HashSet<string> held = new HashSet<string>();

        public static bool Button(Rect position, string text) {
            Draw("Button", position, text);
            var key = position + text;
            foreach (var t in Input.touches) {
                if (t.phase == TouchPhase.Began && Inside(position, t.position)) held.Add(key);
                if (t.phase == TouchPhase.Ended && Inside(position, t.position) && held.Contains(key)) return true;
            }
            return false;
        }
    }
}
