/*
 * Picks the CanvasScaler match once at start: a screen narrower than 1980:1080 matches width (0),
 * any other matches height (1). Example: 1024×768 gives 1.33, below 1.83, so width; 2560×1080
 * gives 2.37, so height.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIZoom : MonoBehaviour
{
    void Start()
    {
        //这里的数值根据你的UI样式修改，会影响到 logo和背景图片的自适应效果
        float StandardWidth = 1980f;
        float StandardHeight = 1080f;
        float WidthValue = 0f;
        float HeighValue = 0f;
        float Pingbi = 0f;
        WidthValue = Screen.width;
        HeighValue = Screen.height;
        //防不谢你小数点，比如3:4UI的设置是0.25f,注意赋值类型
        float value1 = StandardWidth / StandardHeight;
        float value2 = WidthValue / HeighValue;

        if (value2 < value1)
            Pingbi = value1 / value2;

        CanvasScaler _CScaler = transform.GetComponent<CanvasScaler>();

        if (Pingbi == 0)
        { 
            _CScaler.matchWidthOrHeight = 1;
        }
        else
        { _CScaler.matchWidthOrHeight = 0;
        }

    }
}
