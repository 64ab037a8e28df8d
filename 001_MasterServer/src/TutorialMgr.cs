/*
 * Each OK click loads the next entry of tutorials from Resources into the first child Image. Once
 * every entry has been shown, the next click hides the tutorial UI.
 */
using UnityEngine;
using UnityEngine.UI;

internal class TutorialMgr : MonoBehaviour
{

     Button okBtn;
     Image tutorialImage;

    public string[] tutorials;

    int index;
    void Start()
    {
        okBtn = GetComponentInChildren<Button>();
        tutorialImage=GetComponentInChildren<Image>();
        okBtn.onClick.AddListener(OnClick);
    }
    private void OnClick()
    {
        // With an empty array, the first click closes the tutorial.
        if (index >= tutorials.Length)
        {
            ui_Tutorial.ShowOrHide(false);
            return;
        }


        tutorialImage.sprite = Resources.Load<Sprite>(tutorials[index]);
        index++;

    }
}
