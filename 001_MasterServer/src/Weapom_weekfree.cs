/*
 * Keeps one lazily created, shared store reached through getMe(). It holds a list of ids added via
 * Addduihuanweapon and the main and secondary weapon types. ui_weapon reads those two types to
 * fill its free-weapon slot.
 */
using UnityEngine;
using System;

public class Weapom_weekfree
{
    private static Weapom_weekfree g_instance;

    /// <summary>
    /// Duplicate ids are kept; contains only reports whether an id is present.
    /// </summary>
    System.Collections.Generic.List<int> duihuanweapons = new System.Collections.Generic.List<int>();

    /// <summary>
    /// zhu and fu hold the enum's zero value until their setters are called.
    /// </summary>
    private E_WeaponType zhu;
    private E_WeaponType fu;

    public Weapom_weekfree()
    {
    }

    public static Weapom_weekfree getMe()
    {
        // The first call creates the instance, and later calls return that same object.
        if (g_instance == null)
        {
            g_instance = new Weapom_weekfree();
        }
        return g_instance;
    }

    public void Addduihuanweapon(int _id)
    {
        duihuanweapons.Add(_id);
    }

    public bool contains(int id)
    {
        return duihuanweapons.Contains(id);
    }

    public void Setzhuwuqi(E_WeaponType _zhu)
    {
        zhu = _zhu;
    }

    public void Setfudwuqi(E_WeaponType _fu)
    {
        fu = _fu;
    }

    public E_WeaponType getzhuwuqi()
    {
        return zhu;
    }

    public E_WeaponType getfuwuqi()
    {
        return fu;
    }
}
