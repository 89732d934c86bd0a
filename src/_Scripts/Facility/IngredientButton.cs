/*
 * A UI button for one ingredient that copies its count, name and sprite into the attached text and
 * Image components whenever those properties are set. In sell mode the button shakes through its
 * Animator, and a press toggles a chosen state that greys the image and stops the shake, then
 * notifies the refrigerator sorting component found at Start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IngredientButton : MonoBehaviour {
    /// <summary>
    /// Range only limits the Inspector slider; the Count setter does not clamp, and the field
    /// starts at 0.
    /// </summary>
    [Range(1, 99)]
    [SerializeField]
    private int count = 0;
    public TextMeshProUGUI CountText;
    public TextMeshProUGUI NameText;
    private string name;
    public string ID;
    public string Type;
    public Animator ItemAnimator;

    private Sprite ingredientSprite;
    private RefrigeratorSortting SortMachine;
    private bool sellMode;
    private bool isChoosed;

    public int Count {
        get { return count; }
        set {
            count = value;
            // Concatenating with an empty string turns the int into text, so 5 shows as "5".
            CountText.text = string.Empty + count;
        }
    }

    public string Name {
        get { return name; }
        set {
            name = value;
            NameText.text = name;
        }
    }

    public Sprite IngredientSprite {
        get { return ingredientSprite; }
        set {
            ingredientSprite = value;
            this.gameObject.GetComponent<Image>().sprite = ingredientSprite;
        }
    }

    public bool SellMode {
        get { return sellMode; }
        set
        {
            sellMode = value;
            if (sellMode)
            {
                ItemAnimator.SetTrigger("Shake");
            }
            else
            {
                ItemAnimator.SetTrigger("Stop");
            }
            if (!sellMode)
            {
                // This runs after sellMode is already false, so the IsChoosed setter restores
                // white and triggers "Stop" rather than "Shake".
                IsChoosed = false;
            }
        }
    }
    public bool IsChoosed{
        get { return isChoosed; }
        set
        {
            isChoosed = value;
            if (isChoosed)
            {
                GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1f);
                ItemAnimator.SetTrigger("Stop");
            }
            else
            {
                GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                if (SellMode)
                {
                    ItemAnimator.SetTrigger("Shake");
                }
                else
                {
                    ItemAnimator.SetTrigger("Stop");
                }
            }
        }
    }
    // Use this for initialization
    public void Start() {
        SortMachine = GameObject.Find("Info_Refrigerator").GetComponent<RefrigeratorSortting>();
        // Every button starts in sell mode, so it shakes from its first frame.
        SellMode = true;
    }
    public void Press() {
        if (SellMode)
        {
            if (IsChoosed){
                IsChoosed = false;
            }
            else {
                IsChoosed = true;
            }
            // This is called after the toggle, so the sorting component sees the new chosen state.
            SortMachine.SellSellButton();
        }
    }
    public void OnDisable() {
        // This writes the field directly, so the colour and animator are left as they were until
        // IsChoosed is set through the property again.
        isChoosed = false;
    }
}
