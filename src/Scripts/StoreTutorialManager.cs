/*
 * Steps a store tutorial through the mask rectangles inherited from TextureMask, showing one tip
 * string per rectangle. Each pointer press advances one step, and the press after the last step
 * clears StoreController.isTutorial and hides the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class StoreTutorialManager : TextureMask,IPointerDownHandler {

    int tutorialStepIndex = 0;

    public TextMeshProUGUI tutorialTipText;

    public string[] toturialTipContent; //教學說明

    public override void Start(){
        RectTransform RT = this.GetComponent<RectTransform>();

        // Start does nothing unless both anchors sit at the centre (0.5, 0.5); otherwise no mask
        // or tip is shown.
        if (RT.anchorMax != new Vector2 (0.5f, 0.5f))
        {
            return;
        }
        if (RT.anchorMin != new Vector2 (0.5f, 0.5f))
        {
            return;
        }

        if (EditorSettingMode) {
            CreateTexture();
            
            for (int i = 0; i < aryRect.Length; i++) {
                AddMask(aryRect[i]);
            }
        } else {
            RefreshMask(tutorialStepIndex);
            SetTutorialTipText(tutorialStepIndex);
        }
    }

    void SetTutorialTipText(int index)
    {
        // The tips and rectangles must have equal length; otherwise the text is cleared on every
        // step.
        if (this.toturialTipContent.Length != this.aryRect.Length)
        {
            this.tutorialTipText.text = null;
            Debug.LogWarning(">>>>>教學步驟數和提示內容數不一致!");
        }else
        {
            this.tutorialTipText.text = this.toturialTipContent[index];
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (EditorSettingMode)
        {
            CreateTexture();

            for (int i = 0; i < aryRect.Length; i++)
            {
                AddMask(aryRect[i]);
            }
        }
        else
        {
            // With 3 rectangles, presses move the index from 0 to 1 to 2, and the third press ends
            // the tutorial.
            if (tutorialStepIndex >= aryRect.Length -1 )
            {
                StoreController.isTutorial = false;
                this.gameObject.SetActive(false);
            }
            else
            {
                tutorialStepIndex++;
                RefreshMask(tutorialStepIndex);
                SetTutorialTipText(tutorialStepIndex);
            }
        }
    }
}
