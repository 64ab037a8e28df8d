namespace PCommon
{
    /// <summary>
    /// 切换场景的方式（pServerMsgGetMapInfo.SendChangeMapMsgToOne 的参数，尚无取值）
    /// </summary>
    public enum ChangeSencesType
    {
    }
}
