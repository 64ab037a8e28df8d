/*
 * Backpack window with three tabs: weapons on page 1, gifts on page 2 and props on page 3.
 * Choosing a tab highlights its selectBg child, stores the page and calls update_item.send.
 * UpdateBackPack then hands the items to the scroll view, which filters them by the stored page.
 * Static ShowOrHide and getMe reach the single instance through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

using MasterServer;
 
public class ui_Backpack : BaseUI
{

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Backpack");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public BasebackpackScrolView basebackpackScrolView;

    public Button weaponBtn;
    public Button giftBtn;
    public Button propBtn;

    public Button exit;

    private int page = 1;

    public static void  ShowOrHide(bool flag)
	{
        
		if(flag)
		{
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
		}
		else 
		{
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
		}
	
	}
    public static ui_Backpack getMe()
    {
        // Returns null while the window's context is not on the stack, so callers must check
        // before use.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        { 
            
            return null;
        }

        GameObject go = UIManager.Instance.GetSingleUI(_ReloadingRoomUIType);

        ui_Backpack ui = go.GetComponent<ui_Backpack>();
         
        return ui;
    }
    public int Page
    {
        get
        {
            return page;
        }
    }

    void Start()
    {
        weaponBtn.onClick.AddListener(onWeaponClick);
        giftBtn.onClick.AddListener(onGiftClick);
        propBtn.onClick.AddListener(onPropClick);
        exit.onClick.AddListener(onExit);
        // Selecting tab 1 in Start also sends the first update request.
        selectShoworhide(1);
    }

    private void onWeaponClick()
    {
        selectShoworhide(1); 
    }
    private void onGiftClick()
    {
        selectShoworhide(2);        
    }
    private void onPropClick()
    {
        selectShoworhide(3);        
    }

    private void onExit()
    {
        ShowOrHide(false);
    }


    public void UpdateBackPack(Items[] items)
    {
        // The page is read at call time, so the items are filtered by whichever tab is selected
        // when this runs.
        basebackpackScrolView.UpdateGridUI(items, page);
    }

    private void selectShoworhide(int index)
    {
        if (index == 1)
        {
            weaponBtn.transform.Find("selectBg").gameObject.SetActive(true);
            giftBtn.transform.Find("selectBg").gameObject.SetActive(false);
            propBtn.transform.Find("selectBg").gameObject.SetActive(false);

            page = 1;
        }
        if (index == 2)
        {
            weaponBtn.transform.Find("selectBg").gameObject.SetActive(false);
            giftBtn.transform.Find("selectBg").gameObject.SetActive(true);
            propBtn.transform.Find("selectBg").gameObject.SetActive(false);

            page = 2;
        }
        if (index == 3)
        {
            weaponBtn.transform.Find("selectBg").gameObject.SetActive(false);
            giftBtn.transform.Find("selectBg").gameObject.SetActive(false);
            propBtn.transform.Find("selectBg").gameObject.SetActive(true);

            page = 3;
        }
        // Every tab click sends a new request, even on the current tab; the grid changes only when
        // UpdateBackPack is called.
        update_item.getMe().send();
    }




}
