/*
 * Turns a button into a home menu entry: on click it plays a confirm sound for every type except
 * WateringCans, then either leaves home for a scene named after the menu type or stays put, and
 * finally passes the type to OnClickMenu. Scene changes clear GameManager.IsHomeScene and hide the
 * native ad, and most also show an interstitial. FindHomeMemu lets other code locate the entry for
 * a given type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using JALRERA;
using JALRERA.UI;
using JALRERA.Manager;
using System;
using System.Linq;

namespace JALRERA.Arukoi
{
    [RequireComponent(typeof(Button))]
    public class HomeMenu : ContentChildren
    {
        public enum Type
        {
            ArukoiTalk,
			Vegetables,
            Story,
            WateringCans,
            CharmUP,
            Farm,
            Option,
            Shop,
            SupportItem,
			Memory,
			ShareSNS,
			NewGame,
            MovieAD,
        }

        /// <summary>
        /// 押下されたときのイベント.
        /// </summary>
        public Action<Type> OnClickMenu;
        
        /// <summary>
        /// メニューです.
        /// </summary>
        public Type menu;
        
        /// <summary>
        /// じょうろです？
        /// </summary>
        private WateringCans _wateringCans;

        /// <summary>
        /// Find a HomeMemu by type.
        /// </summary>
        public static HomeMenu FindHomeMemu(Type type)
        {
            // FindObjectsOfType sees only active objects, and Find returns the first match or null
            // if no active entry has that type.
            return FindObjectsOfType<HomeMenu>().ToList().Find(menu => menu.menu == type);
        }
        
        
        private void Start()
        {
            // ボタンを押したら.
            GetComponent<Button>().onClick.AddListener(() =>
            {
                // ボタン音.
				switch (menu)
				{
				case Type.ArukoiTalk:
				case Type.CharmUP:
				case Type.Farm:
				case Type.Memory:
				case Type.Option:
				case Type.Shop:
				case Type.Story:
				case Type.Vegetables:
                case Type.SupportItem:
						SoundManager.PlaySE("system_ok", 0.0f);
                        break;
				
				case Type.ShareSNS:
				case Type.NewGame:
				case Type.MovieAD:
						SoundManager.PlaySE("system_ok", 0.0f);
						break;

				case Type.WateringCans:
					break;
				}


                // ホーム画面終了.
                switch (menu)
                {
                    // ワールド遷移.
                    case Type.ArukoiTalk:
                        GameManager.IsHomeScene = false;

                        SoundManager.StopBGM();
                        SystemManager.ShowAMoAdNatural(false);
                        // ArukoiTalk stops the BGM and loads without an interstitial ad, unlike
                        // the other transitions.
                        UIManager.LoadScene(Type.ArukoiTalk.ToString(), false, 0.0f, true);

                        break;

                    // チャームアップ.
                    case Type.CharmUP:
                        GameManager.IsHomeScene = false;

                        SystemManager.ShowAMoAdNatural(false);
                        SystemManager.ShowInterstitialAD();
                        UIManager.LoadScene(Type.CharmUP.ToString(), true, 0.0f);
                        
                        break;

                    // 遷移なし.
                    case Type.ShareSNS:
                    case Type.NewGame:
                    case Type.MovieAD:
                    case Type.WateringCans:
                        break;

                    // Reached by Vegetables, Farm, Memory, Option, Shop, SupportItem and Story,
                    // each loading the scene of the same name; for example, Shop loads "Shop". For
                    // Story, ScenarioRoots must be non-empty, because Last throws on an empty
                    // sequence.
                    default:
                        // おすすめアイテムだけ例外.
                        if (menu == Type.SupportItem) {
                            HomeScene.ShowNewIconSupportItem(false);

                        // 思い出だけ例外.
                        } else if (menu == Type.Story) {
                            // 最新の記憶を表示する.
                            GameManager.SelectScenarioRoot = GameManager.SaveData.ScenarioRoots.Last();
                        }

                        // 通常遷移.
                        GameManager.IsHomeScene = false;

                        SystemManager.ShowAMoAdNatural(false);
                        SystemManager.ShowInterstitialAD();
                        // The header ad is switched on by the callback passed last, not here
                        // directly.
                        UIManager.LoadScene(menu.ToString(), true, 0.0f, false,
                            () => { SystemManager.ShowHeaderAD(true); });

                        // チュートリアルが終了していない場合、次のチュートリアルへ進む処理.
						if (!TutorialManager.IsCompleted) {
							// Opening any of these menus during an unfinished tutorial advances
							// the tutorial to Vegetable1 and resets the pickup UI.
							TutorialManager.Next(TutorialScene.Vegetable1);
							UIManager.ResetPickupUI();
						}


                        break;
                }

                // OnClickMenu runs after the transition calls for every type, including those that
                // stay on the home screen.
                if (OnClickMenu != null) {
                    OnClickMenu(menu);
                }
				
            });
        }

       
    }
}
