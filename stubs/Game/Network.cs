// Stand-in for the game's networked objects: a view, its shared data (ZDO) and the hashes that key it.
using System.Collections.Generic;

/// <summary>A character's link to its ZDO; the view is invalid once the ZDO is gone.</summary>
public class ZNetView
{
    public ZDO m_zdo;

    public bool IsValid()
    {
        return m_zdo != null;
    }

    public bool IsOwner()
    {
        return m_zdo.IsOwner();
    }

    public ZDO GetZDO()
    {
        return m_zdo;
    }
}

/// <summary>Data every peer shares about an object, ints kept by hash, and whether this peer owns it.</summary>
public class ZDO
{
    private readonly Dictionary<int, int> m_ints = new Dictionary<int, int>();

    public bool m_owned;

    public bool IsOwner()
    {
        return m_owned;
    }

    public int GetInt(int hash)
    {
        return m_ints.TryGetValue(hash, out int value) ? value : 0;
    }

    public void Set(int hash, int value)
    {
        m_ints[hash] = value;
    }
}

public static class ZDOVars
{
    public static readonly int s_helmetItem = "HelmetItem".GetStableHashCode();
    public static readonly int s_chestItem = "ChestItem".GetStableHashCode();
    public static readonly int s_legItem = "LegItem".GetStableHashCode();
}

public static class StringExtensionMethods
{
    /// <summary>A hash that is the same on every run and machine (FNV-1a), which string.GetHashCode is not.</summary>
    public static int GetStableHashCode(this string text)
    {
        unchecked
        {
            uint hash = 2166136261;
            foreach (char character in text)
            {
                hash = (hash ^ character) * 16777619;
            }

            return (int)hash;
        }
    }
}
