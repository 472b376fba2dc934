using UnityEngine;
using UnityEngine.UI;



namespace JALRERA.UI
{
    public class ProgressBar : MonoBehaviour
    {
        [SerializeField] private Text _txtProgress;
        [SerializeField] private Image _imgMater;

        private float _progress;

        #region Unity Mono

        void Start()
        {
            _imgMater.fillAmount = 0.0f;
        }

        #endregion

        #region Event Process

        public float Progress
        {
            set {
                _progress = value;
                // Only values above 0 up to 1 update the bar; 0 and anything outside that range
                // are ignored. "P1" shows 0.256 as 25.6 with the culture's percent sign.
                if ( 0 < _progress && _progress <= 1 )
                {
                    _imgMater.fillAmount = _progress;
                    _txtProgress.text = _progress.ToString("P1");
                }
            }
        }

        #endregion
    }
}
