using UnityEngine;
using UnityEngine.UI;


public class ui_proptip : MonoBehaviour {
	public Text _text;
	float timer=3.0f;

	public void settring(string str)
	{
		_text.text = str;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if(timer<=0)
		{
			Destroy(this.gameObject);
		}
	}
}
