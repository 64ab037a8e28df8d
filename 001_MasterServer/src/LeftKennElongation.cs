/// <summary>
/// 路飞皮肤左腿伸长：挂在左膝下名为 "3" 的子物体上，与左臂的伸长相同
/// </summary>
public class LeftKennElongation : LeftElbowElongation
{
}
