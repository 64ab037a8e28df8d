/*
 * Plain data record for one player's row on the 4v4 settlement screen, passed to
 * ui_4v4settle.Update4v4Settle; playerid is matched against the local account id.
 */
using UnityEngine;

public class settle_4v4 
{
    public string playerid;
    public string playerName;
    public string playerlevel;
    public string touxiang;
    public int killcount;
    public int deathcount;
    public int gold;
    public E_WeaponType zhu;
    public E_WeaponType fu;
    public E_WeaponType reward;
    public bool isMvp;
    public bool isSvp;
    public int ladderScore;
    public int change;
}
