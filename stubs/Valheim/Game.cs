// Stand-in for the game's world services: Hud, ZInput, ZNet, Game with the player profile,
// MessageHud, Minimap, ZNetView, ZoneSystem (a flat ground), ZLog and the stable string hash.
using System;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Hud : MonoBehaviour
{
    public static Hud instance;

    public GameObject m_rootObject;
    public Image m_crosshair;
    public TMP_Text m_actionName;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake() => instance = this;

    private void Update()
    {
        if (Player.m_localPlayer) UpdateCrosshair(Player.m_localPlayer, 0f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateCrosshair(Player player, float bowDrawPercentage) => m_crosshair.color = Color.white;
}

public class ZInput
{
    public static ZInput instance;

    public static void Initialize() => instance ??= new ZInput();
}

public class ZNet : MonoBehaviour
{
    public static ZNet instance;

    private void Awake() => instance = this;
    public bool InPasswordDialog() => false;
    /// <summary>
    /// Always true here, while the game's ZNet returns true only on the server.
    /// </summary>
    public bool IsServer() => true;
}

public class PlayerProfile
{
    private Vector3 m_homePoint;
    private Vector3? m_customSpawnPoint;

    public string m_playerName;

    public PlayerProfile(string name) => m_playerName = name;

    public Vector3 GetHomePoint() => m_homePoint;
    public void SetHomePoint(Vector3 point) => m_homePoint = point;
    public bool HaveCustomSpawnPoint() => m_customSpawnPoint.HasValue;
    public Vector3 GetCustomSpawnPoint() => m_customSpawnPoint ?? Vector3.zero;
    public void SetCustomSpawnPoint(Vector3 point) => m_customSpawnPoint = point;
    public void ClearCustomSpawnPoint() => m_customSpawnPoint = null;
}

public class Game : MonoBehaviour
{
    public static Game instance;

    private PlayerProfile m_playerProfile;

    private void Awake()
    {
        instance = this;
        m_playerProfile = new PlayerProfile("Player");
    }

    public PlayerProfile GetPlayerProfile() => m_playerProfile;

    public Player SpawnPlayer(Vector3 spawnPoint)
    {
        Player player = Instantiate(ZNetScene.instance.GetPrefab("Player"), spawnPoint, Quaternion.identity).GetComponent<Player>();
        player.SetLocalPlayer();
        return player;
    }
}

public class MessageHud : MonoBehaviour
{
    public enum MessageType { TopLeft = 1, Center = 2 }

    public static MessageHud instance;

    private void Awake() => instance = this;

    /// <summary>
    /// Prints the localized text and ignores amount and icon, whereas the game draws the message on
    /// the HUD.
    /// </summary>
    public void ShowMessage(MessageType type, string text, int amount = 0, Sprite icon = null) =>
        Console.WriteLine($"[{type}] {Localization.instance.Localize(text)}");
}

public class Minimap : MonoBehaviour
{
    public enum MapMode { None, Small, Large }

    public static Minimap instance;

    public MapMode m_mode = MapMode.Small;

    private void Awake() => instance = this;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.M)) SetMapMode(m_mode == MapMode.Large ? MapMode.Small : MapMode.Large);
    }

    public static bool IsOpen() => instance && instance.m_mode == MapMode.Large;
    public void SetMapMode(MapMode mode) => m_mode = mode;
}

public class ZNetView : MonoBehaviour
{
    public bool IsValid() => this && !gameObject.IsTemplate;
    /// <summary>
    /// Always true here, and ClaimOwnership does nothing, while the game's ZNetView checks and sets
    /// the owner recorded for the object.
    /// </summary>
    public bool IsOwner() => true;
    public void ClaimOwnership() { }
    public void Destroy() => UnityEngine.Object.Destroy(gameObject);
}

public class ZoneSystem : MonoBehaviour
{
    public static ZoneSystem instance;

    private void Awake() => instance = this;
    public float GetGroundHeight(Vector3 p) => 0f;
}

public static class ZLog
{
    public static void Log(object o) => Console.WriteLine(o);
}

public static class StringExtensionMethods
{
    /// <summary>
    /// Its values differ from the game's GetStableHashCode.
    /// </summary>
    public static int GetStableHashCode(this string str)
    {
        unchecked
        {
            int hash = (int)2166136261;
            foreach (char c in str) hash = (hash ^ c) * 16777619;
            return hash;
        }
    }
}
