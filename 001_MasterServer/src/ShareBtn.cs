/*
 * On click, opens ui_Share when CommonConstants.LanguageType() reports China, and ui_Share_Korea
 * for every other language type.
 */
using UnityEngine;
using ProtobufGC;
using UnityEngine.UI;

public class ShareBtn : MonoBehaviour
{
    private Button _ShareBtn;
    public void Start()
    {
        _ShareBtn = GetComponent<Button>();
        _ShareBtn.onClick.AddListener(OnClick);
    }
    void OnClick()
    {
        if (CommonConstants.LanguageType() == GlobalConstant.E_LanguageType.China)
        {
            ui_Share.ShowOrHide(true);
        }
        else
        {
            ui_Share_Korea.ShowOrHide(true);
        }
    }

}
