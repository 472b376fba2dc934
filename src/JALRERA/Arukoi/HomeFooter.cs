/*
 * Holds only a serialized reference to the water drop mark image and has no behaviour of its own.
 */
using UnityEngine;
using JALRERA;
using JALRERA.Manager;
using JALRERA.UI;


using UnityEngine.UI;
using Google2u;

namespace JALRERA.Arukoi
{
    public class HomeFooter : MonoBehaviour {

        /// <summary>
        /// 水滴マーク.
        /// </summary>
        [SerializeField] private Image _imgWaterMater;
        
    }
}
