using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Units.UnitEffects
{
    /// <summary>
    /// A coloured ring on the ground under a unit; an animated ring turns slowly.
    /// </summary>
    public class UnitCircle : MonoBehaviour
    {
        private const float ROTATION_SPEED = 45f;

        [SerializeField] private Graphic _circleGraphic;

        private bool _animated;

        public void ShowCircle(Color color, bool animated = false)
        {
            _animated = animated;
            _circleGraphic.color = color;

            gameObject.SetActive(true);
        }

        public void HideCircle()
        {
            gameObject.SetActive(false);
        }

        private void Update()
        {
            if (_animated)
                transform.localEulerAngles += new Vector3(0f, ROTATION_SPEED*Time.deltaTime, 0f);
        }
    }
}
