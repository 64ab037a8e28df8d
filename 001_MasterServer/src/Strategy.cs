/// <summary>
/// 策略者父类
/// </summary>
abstract class IStrategy
{
    /// <summary>
    /// Each strategy does its work here.
    /// </summary>
    public abstract void Calculate();
}

/// <summary>
/// Default strategy: its Calculate does nothing.
/// </summary>
class StrategyDefult : IStrategy//默认策略
{
    const int day = 30;

    public override void Calculate()
    {
    }
}
