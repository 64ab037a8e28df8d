/// <summary>
/// 教程数据 (TutorialData.json)
/// </summary>
public class TutorialData
{
}
