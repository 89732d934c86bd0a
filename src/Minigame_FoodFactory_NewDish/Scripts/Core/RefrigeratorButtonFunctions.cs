/*
 * Forwards back-button presses to the refrigerator sorter, which Start finds by object name, and
 * sets an optional label text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class RefrigeratorButtonFunctions : MonoBehaviour
{
    private RefrigeratorSortting SortMachine;
    public TextMeshProUGUI Text;

    public void Start()
    {
        SortMachine = GameObject.Find("Info_Refrigerator").GetComponent<RefrigeratorSortting>();
    }
    public void Func_ButtonBack()
    {
        SortMachine.BackButtonAction();
    }
    public void SetText(string detail)
    {
        if(Text != null)
        {
            Text.text = detail;
        }
    }

    private void OnDestroy()
    {
        // Clears every click listener when destroyed, which requires a Button on this same object.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
}
