using UnityEngine;

namespace MagicRevamp.Functions;

/// <summary>
/// Sits on the TELEPORT trigger of the portal that the portal scroll opens. The local player who
/// walks into it is taken home: to their bed where they have one, else to the home point.
/// </summary>
public class TeleportMagic : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        Player player = collider.GetComponentInParent<Player>();
        if (player == null || player != Player.m_localPlayer)
        {
            return;
        }
        PlayerProfile profile = Game.instance.GetPlayerProfile();
        Vector3 destination = profile.HaveCustomSpawnPoint() ? profile.GetCustomSpawnPoint() : profile.GetHomePoint();
        player.TeleportTo(destination, player.transform.rotation, distantTeleport: true);
    }
}
