/*
 * Holds extension helpers for truncating floats, creating status effects, random picks and
 * registering prefabs with the network scene.
 */
using System;
using UnityEngine;

namespace MagicRevamp.Functions;

public static class Helper
{
    public static int seed;
    
    public static float tFloat(this float value, int digits)
    {
        double mult = Math.Pow(10.0, digits);
        // Truncates toward zero, so 3.14159 with 2 digits gives 3.14 and -1.239 gives -1.23.
        return (float)(Math.Truncate(mult * value) / mult);
    }
    public static SE_Stats CreateCooldown(string effectName, string name, Sprite icon)
    {
        SE_Stats statusEffect = ScriptableObject.CreateInstance<SE_Stats>();
        statusEffect.name = effectName;
        statusEffect.m_name = name;
        statusEffect.m_tooltip = name;
        statusEffect.m_icon = icon;

        return statusEffect;
    }
    
    private static int RandomValue(this int value)
    {
        seed++;
        // Reseeding Unity's global random state changes later Random calls elsewhere, and the
        // counter makes same-frame calls differ.
        UnityEngine.Random.InitState((int)((Time.time+value) * 1000) + seed);
        // Yields an integer from 0 to value-1.
        return Mathf.FloorToInt(UnityEngine.Random.Range(0f, value - 0.0001f));
    }

    public static string GetRandomElement(this string[] array)
    {
        // An empty array throws, since no index is valid.
        return array[RandomValue(array.Length)];
    }
    public static bool ZNetSceneAwake()
    {
        return ZNetScene.instance != null && ZNetScene.instance.m_prefabs.Count != 0 && ZNetScene.instance.GetPrefab("piece_workbench") != null;
    }
    public static void AddClonedObject(this ZNetScene zNetScene, GameObject gameObject, bool overWrite = true)
    {
        GameObject clone;

        // Existing entries stay unless overWrite is set, and both collections are cleared first,
        // because adding a duplicate hash key would throw.
        if ((clone = zNetScene.GetPrefab(gameObject.name)) != null)
        {
            if (!overWrite)
            {
                return;
            }
            zNetScene.m_prefabs.Remove(clone);
            zNetScene.m_namedPrefabs.Remove(gameObject.name.GetStableHashCode());
        }
        zNetScene.m_prefabs.Add(gameObject);
        zNetScene.m_namedPrefabs.Add(gameObject.name.GetStableHashCode(), gameObject);
    }
}
