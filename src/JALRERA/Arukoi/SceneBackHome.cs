/*
 * Makes its button play a cancel sound and unload the current scene, going back to home.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using JALRERA.UI;
using JALRERA.Manager;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// Scene back home.
	/// </summary>
	[RequireComponent(typeof(Button))]
    public class SceneBackHome : MonoBehaviour
    {
		/// <summary>
		/// Start this instance.
		/// </summary>
        void Start()
		{

			// ボタンを押したら.
			GetComponent<Button>().onClick.AddListener(() => {


					SoundManager.PlaySE("system_cancel", 0.0f);
					// IsHomeScene and the ad switches are set inside the unload callback rather
					// than straight away.
					UIManager.UnloadNowScene(0.0f, false, () => {
                        GameManager.IsHomeScene = true;
					SystemManager.ShowHeaderAD(false);
					SystemManager.ShowAMoAdNatural(true);
				});
					

			});
		}
    }
}
