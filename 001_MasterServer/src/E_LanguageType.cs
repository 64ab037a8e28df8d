/// <summary>
/// 语言（CommonConstants.LanguageType()）
/// </summary>
public enum E_LanguageType
{
    简体中文 = 0,
    English = 1,
    わご = 2,
    한글 = 3,
    //“汉字”存成了乱码的旧写法，同简体中文
    姹夊瓧 = 简体中文,
}
