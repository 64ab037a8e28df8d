/*
 * Plain data holder for a shop product. The constructor copies each argument into the matching
 * public field without checks.
 */
using UnityEngine;

/// <summary>
/// 商品
/// </summary>
public class fenbemex_Product
{ 
    public string id;
    public int jinbi;
    public int jinbi2;
    /// <summary>
    /// true为月卡类型
    /// /// false为普通商品
    /// </summary>
    public bool IsYueKa;
    public fenbemex_Product(string _id, int _jinbi, int _jinbi2, bool _yueka)
    {
        id = _id;
        jinbi = _jinbi;
        jinbi2 = _jinbi2;
        IsYueKa = _yueka;
    }
}
