/// <summary>
/// 看广告的计数和上次观看时间
/// </summary>
public class AdmobCount
{
    /// <summary>
    /// Year through Second together hold one point in time, split into separate integer fields.
    /// </summary>
    public int Year;
    public int Month;
    public int Day;
    public int Hour;
    public int Minute;
    public int Second;
    public int WitchNum;        //当天观看次数
    public int ALLWitchNum;     //累计观看次数
}
