/*
 * Empty MonoBehaviour base for scenes; subclasses may override Awake.
 */
using UnityEngine;

namespace JALRERA.Arukoi
{
    public class BaseScene : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}
