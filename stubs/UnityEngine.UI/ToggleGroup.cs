// Stand-in for UnityEngine.UI.ToggleGroup: the toggles whose group it is (active ones, as Unity registers them)
// are turned off when one of them turns on.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        internal void TurnOffOthers(Toggle turnedOn)
        {
            foreach (Toggle toggle in FindObjectsOfType<Toggle>())
            {
                if (toggle != turnedOn && toggle.group == this)
                {
                    toggle.isOn = false;
                }
            }
        }
    }
}
