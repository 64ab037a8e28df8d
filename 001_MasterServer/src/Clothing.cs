/*
 * Shop item card: on Awake it takes its own Button, writes the name and price into the Text
 * children of the name and price images, and registers a click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clothing : MonoBehaviour
{
	//名字
	public string _Name;
	//换装图片
	public Sprite _Clothing;
	//价格
	public int _Money;
	
	public Image _NameImg;
	public Image _ClothingImg;
	public Image _MoneyImg;
	public Button _Clothingbtn;
	
	public Clothing()
	{
		
	}
	
	void Awake()
	{
		_Clothingbtn = this.GetComponent<Button>();
		// _NameImg and _MoneyImg must be assigned in the Inspector, since Awake dereferences them.
		_NameImg.gameObject.GetComponentInChildren<Text>().text = _Name;
		_MoneyImg.gameObject.GetComponentInChildren<Text>().text = _Money.ToString();
		_Clothingbtn.onClick.AddListener(_Clothingbtn_OnClick);
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	private void _Clothingbtn_OnClick()
	{
		
	}
}
