/*
 * Dims the assigned Image once at start by setting its alpha to 0.3 and keeping its RGB.
 */
using UnityEngine;
using UnityEngine.UI;


public class Color_Grayed : MonoBehaviour {

    public Image img;

	// Use this for initialization
	void Start () {
        img.color = new Color(img.color.r, img.color.g, img.color.b, 0.3f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
