/*
 * Receives pointer clicks on its object through IPointerClickHandler and does nothing with them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PC_InputFieldBtn : MonoBehaviour,IPointerClickHandler
{


    public void OnPointerClick(PointerEventData eventData)
    {
            

    }

}
