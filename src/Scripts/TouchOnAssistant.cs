/*
 * A mouse click on this object recovers the assistant's energy through the AssistantMissionManager
 * on the same GameObject.
 */
using UnityEngine;

public class TouchOnAssistant : MonoBehaviour
{
    public AssistantMissionManager assistantMissionManager;
    public AssistantControl assistantControl;
    // Start is called before the first frame update
    public void Start()
    {
        assistantMissionManager = this.GetComponent<AssistantMissionManager>();
        assistantControl = this.GetComponent<AssistantControl>();
    }

    public void OnMouseDown()
    {
        // If no manager is found in Start, clicks do nothing.
        if (assistantMissionManager == null)
        { return; }
        assistantMissionManager.RecoverAssistantEnergyValue();
    }
}
