/*
 * On the server only, after startTime it moves the object straight to Points[0], then cycles
 * through Points forever. It pauses Points[i].time at each point before heading to the next. Both
 * phases use a Lerp fraction of moveSpeed × deltaTime over the remaining distance, which gives a
 * constant speed.
 */
using UnityEngine;

/// <summary>
/// 循环移动
/// </summary>
public class LoopMove : MonoBehaviour
{

    public float startTime;     /// 开始直线移动的时间
    public PointInfo[] Points;  /// 移动到循环移动所需要的位置信息
    public float moveSpeed;     /// 移动速度
    bool loop;
    int i = 0;                  /// 循环计数
    float loopTimer;            /// 循环计时
    float startTimer;           /// 开始计时
    bool start = true;

    private void Update()
    {

        if (!CommonConstants.isServer)
        {
            return;
        }
        startTimer += Time.deltaTime;
        if (start && startTimer>=startTime)
        {
            StartMove();//直线移动到起始点
        }
        if (loop)
        {
            LoopMoving();//循环移动
        }

    }
    /// <summary>
    /// 开始移动到起始点
    /// </summary>
    private void StartMove()
    {
        float distance = Vector3.Distance(transform.position, Points[0].vec);
        // That fraction moves exactly moveSpeed × deltaTime units. For example, 2 units/s at 60
        // fps is about 0.033 units per frame.
        transform.position = Vector3.Lerp(transform.position, Points[0].vec, (moveSpeed * Time.deltaTime) / distance);
        if (distance <= 0.05f)
        {
            transform.position = Points[0].vec;
            start = false;
            loop = true;
        }
    }

    /// <summary>
    /// 循环移动
    /// </summary>
    private void LoopMoving()
    {
        loopTimer += Time.deltaTime;

        if (loopTimer >= Points[i].time)
        {
            // The modulo wraps from the last point back to Points[0].
            float distance = Vector3.Distance(transform.position, Points[(i + 1) % Points.Length].vec);
            transform.position = Vector3.Lerp(transform.position, Points[(i + 1) % Points.Length].vec, (moveSpeed * Time.deltaTime) / distance);
            if (distance <= 0.1f)
            {
                i += 1;
                i %= Points.Length;
                // Resetting on arrival makes each pause count from the moment the point is
                // reached.
                loopTimer = 0;
            }
        }
    }
}
