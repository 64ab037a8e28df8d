/*
 * Home screen singleton that wires its avatar, options and tutorial buttons in Start. Only the
 * avatar button acts: it opens PlayerIconChangeUI and sets _IsOpenPlayerIconUI, so later clicks
 * are ignored until PlayerIconChangeUI.OnExit clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeUI : Singleton<HomeUI>
{
	//玩家头像
	public Button _PlayerIconBtn;
	//玩家名字
	public Text _PlayerNameText;
	//玩家等级
	public Text _PlayerLevelText;
	//设置
	public Button _OptionsBtn;
	//新手引导
	public Button _TutorialsBtn;
	
	//是否打开头像选择界面
	public bool _IsOpenPlayerIconUI = new bool();
	//是否打开设置界面
	public bool _IsOpenOptionsUI = new bool();
	//是否打开新手引导界面
	public bool _IsOpenTutorialsUI = new bool();
	
	//头像图片集
	public List<Sprite> _PlayerIconsList = new List<Sprite>();
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	void Start ()
	{
        // Listeners are added in Start, so all three buttons must be assigned beforehand.
        _PlayerIconBtn.onClick.AddListener(PlayerIconBtn_OnClick);
		_OptionsBtn.onClick.AddListener(OptionsBtn_OnClick);
        _TutorialsBtn.onClick.AddListener(TutorialsBtn_OnClick);
    }

	void Update ()
	{
		
	}
	
	private void PlayerIconBtn_OnClick()
	{
		//打开玩家头像选择菜单
		if (_IsOpenPlayerIconUI == false)
		{
			UIManager.getMe().showUI(PlayerIconChangeUI._PlayerIconChangeUIContext);
			_IsOpenPlayerIconUI = true;
		}
	}
	
	private void OptionsBtn_OnClick()
	{
	}
	
	private void TutorialsBtn_OnClick()
	{
	}
}
