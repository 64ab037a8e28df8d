/*
 * Registers ChangeMapBut_OnClick as the click listener of _ChangeMapBut in Start, so that button
 * must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChangeMap : MonoBehaviour {

    public Button _ChangeMapBut;


	void Start () {

        _ChangeMapBut.onClick.AddListener(ChangeMapBut_OnClick); 

	}
	
	void Update () {
		
	}


    void ChangeMapBut_OnClick ()
    {
    }
}
