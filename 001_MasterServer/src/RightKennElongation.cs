/// <summary>
/// 路飞皮肤右腿伸长：挂在右膝下名为 "3" 的子物体上，与左臂的伸长相同
/// </summary>
public class RightKennElongation : LeftElbowElongation
{
}
