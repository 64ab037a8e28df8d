/*
 * When its InputField is clicked, clears the field's text and sets the shared static flag
 * m_Canshowbar back to true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class InputBtn : MonoBehaviour,IPointerClickHandler
{
    public static bool m_Canshowbar=true;

    public  void OnPointerClick(PointerEventData eventData)
    {
        transform.GetComponent<InputField>().text=string.Empty;
        m_Canshowbar=true;
    }
}
