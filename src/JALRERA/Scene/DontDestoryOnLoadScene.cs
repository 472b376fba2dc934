/*
 * On Start, marks each object in the inspector-assigned list so it survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

namespace JALRERA.Scene
{
    public class DontDestoryOnLoadScene : MonoBehaviour
    {
        [SerializeField]
        List<GameObject> DontDestroyObjects;
        // Use this for initialization
        void Start()
        {
            // Objects that are not scene roots are not kept.
            DontDestroyObjects.ForEach(obj => DontDestroyOnLoad(obj));
        }
    }
}
