// Stand-in for UnityEngine.UI.Selectable: the interactable flag and the target image of Button, Toggle and InputField.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private Image targetImage;

        public bool interactable { get; set; } = true;

        public Image image
        {
            // Falls back to the object's Image; Unity returns only the target graphic.
            get { return targetImage != null ? targetImage : GetComponent<Image>(); }
            set { targetImage = value; }
        }

        internal bool IsClickable()
        {
            return interactable && isActiveAndEnabled;
        }
    }
}
