/// <summary>
/// 刚体原来的阻力和角阻力，离开太空球时恢复用
/// </summary>
public struct RigidDrag
{
    public float Drag;
    public float AngleDrag;
}
