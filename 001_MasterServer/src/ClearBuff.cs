/*
 * Button handler that asks, through a message box, whether to clear the current prop effect, and
 * does nothing when the prop type is null_type. Confirming runs PropsManager.ClearEvent as the
 * box's callback.
 */
using UnityEngine;
using UnityEngine.UI;

 
    public class ClearBuff : MonoBehaviour
    {
        public Button btn;
        // Use this for initialization
        void Start()
        {
            btn.onClick.AddListener(Onclick);
        }

        void Onclick()
        {
            if (PropsManager.getMe().CurPropType == PropType.null_type)
            {
                return;
            }

            ui_messageBox1.ShowOrHide(true);
            ui_messageBox1.getMe().setString("是否清除当前道具效果？");
            ui_messageBox1.getMe().setCallBackFunc(PropsManager.getMe().ClearEvent);
        }

        void OnClose()
        {
            ui_messageBox1.ShowOrHide(false);
        }
    }
