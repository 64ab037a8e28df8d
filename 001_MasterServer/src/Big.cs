/*
 * Hooks an empty click handler onto the assigned button at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Big : MonoBehaviour
{
    public Button big;

    void Start()
    {
        big.onClick.AddListener(OnClick);
    }
    void OnClick()
    {

    }
}
