// Stand-in for the game's creature AI: how a creature picks its target.
using UnityEngine;

public class BaseAI : MonoBehaviour
{
    public Character m_character;
    public float m_viewRange = 30f;

    /// <summary>Players are enemies of creatures that are not tamed.</summary>
    public static bool IsEnemy(Character a, Character b)
    {
        bool aIsPlayer = a is Player;
        return aIsPlayer != b is Player && !(aIsPlayer ? b : a).IsTamed();
    }

    /// <summary>The nearest living player that is an enemy, can be sensed and is not skipped by AI.</summary>
    public Character FindEnemy()
    {
        Character closest = null;
        float closestDistance = float.MaxValue;
        foreach (Player player in Player.GetAllPlayers())
        {
            if (player.IsDead() || player.m_aiSkipTarget || !IsEnemy(m_character, player) || !CanSenseTarget(player))
            {
                continue;
            }

            float distance = Vector3.Distance(player.transform.position, transform.position);
            if (distance < closestDistance)
            {
                closest = player;
                closestDistance = distance;
            }
        }

        return closest;
    }

    /// <summary>True within the creature's view range.</summary>
    public bool CanSenseTarget(Character target)
    {
        return Vector3.Distance(target.transform.position, transform.position) <= m_viewRange;
    }
}
