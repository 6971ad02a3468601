using UnityEngine;

namespace MagicRevamp.Functions;

/// <summary>
/// A bundle built outside the game carries shaders that the game cannot draw. Every material on
/// the object's renderers, children and inactive ones included, whose shader the game has under the
/// same name takes the game's shader.
/// </summary>
public static class ShaderReplacer
{
    public static void Replace(GameObject gameObject)
    {
        foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.sharedMaterials)
            {
                if (material == null)
                {
                    continue;
                }
                Shader shader = Shader.Find(material.shader.name);
                if (shader != null)
                {
                    material.shader = shader;
                }
            }
        }
    }
}
