namespace ProtobufGC
{
    /// <summary>
    /// 全局常量（ShareBtn 用 GlobalConstant.E_LanguageType.China 判断中文）
    /// </summary>
    public static class GlobalConstant
    {
        public static class E_LanguageType
        {
            public const global::E_LanguageType China = global::E_LanguageType.简体中文;
        }
    }
}
