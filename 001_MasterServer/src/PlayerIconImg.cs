/*
 * Caches the Image on its own GameObject in Awake, replacing any Inspector value.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIconImg : MonoBehaviour
{
	//图片组件
	public Image SelfImg;
	
	public PlayerIconImg()
	{
		
	}
	
	void Awake()
	{
		SelfImg = this.gameObject.GetComponent<Image>();
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
