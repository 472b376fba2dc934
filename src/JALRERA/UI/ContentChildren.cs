/*
 * Base for UI pieces that caches its RectTransform in Awake; SetParent reparents it, resetting
 * local scale to one and local position to zero.
 */
using UnityEngine;

namespace JALRERA.UI
{
    public class ContentChildren : MonoBehaviour
    {
        protected RectTransform rectTransform;

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        public void SetParent(Transform t)
        {
            rectTransform.SetParent(t);
            rectTransform.localScale = Vector3.one;
            rectTransform.localPosition = Vector3.zero;
        }
    }
}
