/*
 * Stores skin data in PlayerPrefs. Unlocked role indices are kept as a '#'-joined string under
 * "role", and the chosen role is kept under "CurRole". Star and best thresholds are fixed
 * six-entry arrays, one entry per character slot.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SkinProxy
{
    int[] star_list = new int[]{0,100,150,200,500,600};
    int[] best_list = new int[]{0,50,100,150,150,200};
    public SkinProxy()
    {

    }

    /// <summary>
    /// Returns the field itself, so callers share and can alter this array.
    /// </summary>
    public int[] GetStarLine()
    {
        return star_list;
    }

    public int[] GetBestLine()
    {
        return best_list;
    }    

    public void UnlockRole(int idx)
    {
        // For example, "0" becomes "0#3" for idx 3. Role 0 is in the default string, and repeated
        // unlocks append duplicates.
        string str = PlayerPrefs.GetString("role","0");
        str = str +"#"+ idx;
        PlayerPrefs.SetString("role",str);
    } 

    public int[] GetAllRole()
    {
        string str = PlayerPrefs.GetString("role","0");
        string [] roles = str.Split('#');
        int[] roles_i = new int [roles.Length];
        for (int i = 0; i < roles_i.Length; i++)
        {
            roles_i[i] = int.Parse(roles[i]);
        }
        return roles_i;
    }

    public bool CheckRole(int[] roles,int idx)
    {
        for (int i = 0; i < roles.Length; i++)
        {
            if (idx == roles[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only an unlocked index is saved; any other value, such as -1, leaves CurRole unchanged.
    /// </summary>
    public void UseRole (int idx)
    {
        if (CheckRole(GetAllRole(),idx))
        {
            PlayerPrefs.SetInt("CurRole",idx);
        }
    }

    public int GetUseRole()
    {
        return PlayerPrefs.GetInt("CurRole",0);
    }

}
