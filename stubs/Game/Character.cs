// Stand-in for the game's characters: players and creatures with health and stagger buildup.
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour
{
    public ZNetView m_nview;
    public bool m_aiSkipTarget;
    public bool m_tamed;
    public float m_health = 1000f;
    public float m_staggerDamage;

    public bool IsTamed()
    {
        return m_tamed;
    }

    public bool IsDead()
    {
        return m_health <= 0f;
    }

    /// <summary>Takes the hit's total damage off the character's health.</summary>
    public void RPC_Damage(long sender, HitData hit)
    {
        m_health -= hit.m_damage.GetTotalDamage();
    }

    /// <summary>Adds to the stagger buildup.</summary>
    public void AddStaggerDamage(float damage, Vector3 forceDirection)
    {
        m_staggerDamage += damage;
    }
}

public class Player : Character
{
    private static readonly List<Player> s_players = new List<Player>();

    public ItemDrop.ItemData m_helmetItem;
    public ItemDrop.ItemData m_chestItem;
    public ItemDrop.ItemData m_legItem;

    /// <summary>The players in the world: awake and not destroyed.</summary>
    public static List<Player> GetAllPlayers()
    {
        return s_players;
    }

    private void Awake()
    {
        s_players.Add(this);
    }

    private void OnDestroy()
    {
        s_players.Remove(this);
    }
}

public class HitData
{
    public DamageTypes m_damage;

    public struct DamageTypes
    {
        public float m_blunt;
        public float m_slash;
        public float m_pierce;
        public float m_fire;

        public float GetTotalDamage()
        {
            return m_blunt + m_slash + m_pierce + m_fire;
        }
    }
}
