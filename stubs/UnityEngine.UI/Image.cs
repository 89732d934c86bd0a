// Stand-in for UnityEngine.UI.Image: keeps its sprite, fill amount and aspect flag; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        public bool preserveAspect { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }

        /// <summary>
        /// The size is the sprite's rect in pixels as is, unlike Unity, which also scales it by
        /// pixels per unit.
        /// </summary>
        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (sprite != null && rt != null)
            {
                rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }
}
