/// <summary>
/// 路飞皮肤右臂伸长：挂在右手下名为 "3" 的子物体上，与左臂的伸长相同
/// </summary>
public class RightElbowElongation : LeftElbowElongation
{
}
