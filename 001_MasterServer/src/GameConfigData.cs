/// <summary>
/// 一项配置在各语言下的值
/// </summary>
public class GameConfigData
{
    /// <summary>
    /// One string per language; a field left unset stays null.
    /// </summary>
    public string ChineseString;
    public string EnglishString;
    public string JapaneseString;
    public string KoreanString;
}
