/// <summary>
/// GameConfig.json
/// </summary>
public class GameConfig
{
    /// <summary>
    /// Every field is a GameConfigData, so each entry carries one string per language: Chinese,
    /// English, Japanese and Korean.
    /// </summary>
    public GameConfigData m_AndroiddMobAppId;
    public GameConfigData m_AndroidAdMobAdUnitId;
    public GameConfigData m_AndroidProduct_1;
    public GameConfigData m_AndroidProduct_2;
    public GameConfigData m_AndroidProduct_3;
    public GameConfigData m_AndroidProduct_4;
    public GameConfigData m_AndroidProduct_5;
    public GameConfigData m_AndroidProduct_6;
}
