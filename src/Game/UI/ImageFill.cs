using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{

    public class ImageFill : MonoBehaviour
    {
        /// <summary>
        /// The current float to display.
        /// </summary>
        [Tooltip("Value to use as the current ")]
        public FloatReference variable;
        /// <summary>
        /// The maximum value of the float.
        /// </summary>
        public FloatReference max;
        /// <summary>
        /// The miniumum value of the float.
        /// </summary>
        public FloatReference min;
        /// <summary>
        /// The maximum value if the float in game.
        /// </summary>
        public FloatReference currentMax;

        public FloatReference points;

        public FloatReference respawnPoint;

        /// <summary>
        /// Image to set the fill amount on.
        /// </summary>
        [Tooltip("Image to set the fill amount on.")]
        public Image image;
        
        private RectTransform img;

        public Image background;

        private RectTransform back;

        private RectTransform meter;

        private float width;
        private float height;
        private Vector2 left;

        // Use this for initialization
        void Start()
        {
            meter = GetComponent<RectTransform>();
            img = image.rectTransform;
            back = background.rectTransform;
            // The starting size stands for the full max; read once so resizing never compounds.
            width = img.sizeDelta.x;
            height = img.sizeDelta.y;
        }

        // Update is called once per frame
        void Update()
        {
            // Set the image's fillAmount to a 0-1 value representing the float's position between its min and max.
            image.fillAmount = Mathf.Clamp01(Mathf.InverseLerp(min, currentMax, variable));
            // The fill runs from min to currentMax, so the bar is full at currentMax. Length
            // scales by currentMax / max: width 200, max 100, currentMax 50 gives 100.
            float barWidth = (currentMax * width) / max;
            // The frame stays 10 units larger than the bar on both axes.
            meter.sizeDelta = new Vector2(barWidth + 10.0f, height + 10.0f);
            Vector2 barSize = new Vector2(barWidth, height);

            img.sizeDelta = barSize;
            // The background matches the bar so the empty part spans its whole length.
            back.sizeDelta = barSize;
        }

        public void Respawn()
        {
            variable.Value = respawnPoint;
        }
    }

}
