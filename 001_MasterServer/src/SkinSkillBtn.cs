/*
 * Shows SkillIntroduce while the pointer is over or pressed on this element, and hides it when the
 * pointer leaves or is released, whichever event arrives.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SkinSkillBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    public GameObject SkillIntroduce;
    // Use this for initialization
    public void OnPointerEnter(PointerEventData eventData)
    {

        SkillIntroduce.SetActive(true);

    }

    public void OnPointerDown(PointerEventData eventData)
    {

        SkillIntroduce.SetActive(true);

    }

    public void OnPointerExit(PointerEventData eventData)
    {

        SkillIntroduce.SetActive(false);
    }
    public void OnPointerUp(PointerEventData eventData)
    {

        SkillIntroduce.SetActive(false);
    }
}
