/*
 * Plain data for one skin entry. The passive and active maps link skill names to descriptions and
 * start empty rather than null.
 */
using System.Collections.Generic;

/// <summary>
/// pifu2_config.json 的一项; id 为其在列表中的下标
/// </summary>
public class SkinData
{
    public int id;
    public string skinName;
    public string skinInfo;
    public int skinPrice;
    public Dictionary<string, string> passive = new Dictionary<string, string>();  //技能名:描述
    public Dictionary<string, string> active = new Dictionary<string, string>();
    public SkinType SkinType;
    public SkinState SkinState;
}
