// Builder of the scene "ArukoiTalk": the talk scene with the visual-novel engine (its default child),
// the name entry and the choice prefab.
using JALRERA.Arukoi;
using UnityEngine;
using UnityEngine.UI;
using Utage;

namespace Start
{
    public static partial class Scenes
    {
        public static void ArukoiTalk()
        {
            var scene = new GameObject("ArukoiTalkScene").AddComponent<ArukoiTalkScene>();
            var selection = Prefab<AdvUguiSelection>("AdvUguiSelection");
            selection.gameObject.AddComponent<Button>();
            Replace(scene, "_selectionPrefab", selection);

            var input = new GameObject("UtageInputField").AddComponent<UtageInputField>();
            Object.DestroyImmediate(input.engine.gameObject);
            input.engine = Get<AdvEngine>(scene, "_engine");
        }
    }
}
