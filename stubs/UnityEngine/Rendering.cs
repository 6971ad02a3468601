// Stand-in for Unity's rendering objects (nothing is drawn): renderers, materials, shaders, sprites,
// Resources, scenes, UI Image and TextMeshPro texts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>The shaders that the game's build carries.</summary>
        private static readonly Dictionary<string, Shader> s_game =
            new[] { "Standard", "Custom/Creature", "Custom/Piece", "Custom/Player" }.ToDictionary(n => n, n => new Shader(n));

        /// <summary>A shader that only a bundle carries; Shader.Find does not know it.</summary>
        public Shader(string name) => this.name = name;

        /// <summary>The game's own shader of that name, or null.</summary>
        public static Shader Find(string name) => s_game.TryGetValue(name, out Shader s) ? s : null;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new();

        public Shader shader;

        public Material(Shader shader) => this.shader = shader;

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            _colors = new Dictionary<string, Color>(source._colors);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => _colors[name] = value;
        public Color GetColor(string name) => _colors.TryGetValue(name, out Color c) ? c : Color.white;
        /// <summary>
        /// True only for colors set on this material, unlike Unity, which answers whether the
        /// material's shader declares the property.
        /// </summary>
        public bool HasProperty(string name) => _colors.ContainsKey(name);
    }

    public class Renderer : Component
    {
        private Material[] _shared = Array.Empty<Material>();
        private bool _instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => _shared.FirstOrDefault();
            set => sharedMaterials = new[] { value };
        }

        public Material[] sharedMaterials
        {
            get => _shared.ToArray();
            set { _shared = value.ToArray(); _instanced = false; }
        }

        /// <summary>The renderer's own materials: copies of the shared ones, made on first read.</summary>
        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    _shared = _shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    _instanced = true;
                }
                return _shared.ToArray();
            }
            set => sharedMaterials = value;
        }

        public Material material { get => materials.FirstOrDefault(); set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.all.OfType<T>().Where(o => o).ToArray();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene s_active = new() { name = "start" };

        public static Scene GetActiveScene() => s_active;
        /// <summary>
        /// The active scene changes at once and nothing is loaded, unlike Unity, where a scene load
        /// completes in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => s_active = new Scene { name = sceneName };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        public Sprite sprite { get; set; }
        public bool fillCenter { get; set; } = true;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
    }
}

namespace TMPro
{
    using UnityEngine;

    public enum TextAlignmentOptions { Left, Center, Right }

    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2 }

    public class TMP_FontAsset : Object { }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public bool enableAutoSizing { get; set; }
        public TextAlignmentOptions alignment { get; set; }
        public FontStyles fontStyle { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
