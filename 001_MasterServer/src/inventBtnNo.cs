using UnityEngine;
using UnityEngine.UI;
public class inventBtnNo : MonoBehaviour {
  Button btn;
  public GameObject root;

	// Use this for initialization
	void Start () {
    btn = this.GetComponent<Button>();
    btn.onClick.AddListener(onclose);
	}
	
	// Update is called once per frame
	void Update () {

	}

  void onclose()
  {
    GameObject.Destroy(root);
  }
}
