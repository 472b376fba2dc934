/*
 * Runs the shop screen with two lists picked by toggles: diamond packs sold through
 * PurchaseManager, and support items paid for in diamonds or farm money. ContentsUpdate rebuilds
 * the list for the current _listType from the Google2u tables whenever the tab changes or a
 * special diamond pack is bought. Diamond purchases finish later: PurchaseComplete, subscribed to
 * SystemManager.PurchaseCompleteHandler only while the scene is enabled, credits the pack and
 * refreshes the counter. Support items go through a confirmation dialog and Google2uExtends
 * Purchase and Use, then refresh HomeScene; an item can be used at once unless its own effect or a
 * conflicting rate-up is still active.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRERA;
using JALRERA.Exception;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
    public class ShopScene : BaseScene
    {
        [SerializeField]
        private Text _txtDiaValue;

        /// <summary>
        /// The toggle order must match ShopItemType's numeric values, because ChangeToggle casts a
        /// toggle's index to the type and ChangeListType indexes this list by the type.
        /// </summary>
        [SerializeField]
        [Header("ボタン")]
        private List<Toggle> _toggles;

        [SerializeField]
        [Header("リスト")]
        private RectTransform _rectContentsParent;

        /// <summary>
        /// Starts as the enum's zero value, so Start shows whichever list that value selects.
        /// </summary>
        private ShopItemType _listType;

        /// <summary>
        /// The chosen toggle is disabled so it cannot be picked again and the others are enabled; a
        /// toggle not in _toggles gives index -1, which matches no case in ContentsUpdate, so the
        /// list is not rebuilt.
        /// </summary>
        public void ChangeToggle(Toggle toggle)
        {
            SoundManager.PlaySE("system_ok");
            toggle.interactable = false;
            this._listType = (ShopItemType)this._toggles.IndexOf(toggle);
            this._toggles.ForEach((t) =>
            {
                t.interactable = (t != toggle);
            });
            ContentsUpdate();
        }

        /// <summary>
        /// Sets the list type from code instead of a tap; a type whose value is not a valid index
        /// into _toggles makes the indexer throw.
        /// </summary>
        public void ChangeListType(ShopItemType type)
        {
            this._listType = type;
            this._toggles.ForEach((t) =>
            {
                t.interactable = (t != _toggles[(int)this._listType]);
            });
            ContentsUpdate();
        }

        private void Start()
        {
            ContentsUpdate();

            // The list is still built first; with no products, the dialog's button unloads the
            // Shop scene and restores the home state and ads.
            if (PurchaseManager.Instance.ProductList.Count == 0)
            {
                var dialog = DefaultDialog.Create(DialogStyle.OK, "商品リストが正しく取得されていません。\n端末にアカウント情報が紐付いていない\n場合があります。設定->アカウントで\n確認後再度アプリを起動してください。");
                dialog.SetButtonYes(string.Empty, () =>
                {
                    UIManager.UnloadScene(SceneName.Shop, 0.0f, false, () =>
                    {
                        GameManager.IsHomeScene = true;
                        SystemManager.ShowHeaderAD(false);
                        SystemManager.ShowAMoAdNatural(true);
                    });
                });
                dialog.Show();
            }
        }

        /// <summary>
        /// Subscribed only while enabled, so a purchase that completes while this scene is disabled
        /// is not credited here.
        /// </summary>
        private void OnEnable()
        {
            SystemManager.PurchaseCompleteHandler += PurchaseComplete;
        }

        private void OnDisable()
        {
            SystemManager.PurchaseCompleteHandler -= PurchaseComplete;
        }

        private void ContentsUpdate()
        {
            // The "#,0" format groups thousands, so 12345 diamonds show as "12,345個".
            this._txtDiaValue.text = string.Format("{0}個", GameManager.SaveData.Dia.ToString("#,0"));

            switch (this._listType)
            {
                case ShopItemType.Dia:
                    // Old cells are cleared inside the load callback, so they stay on screen until
                    // the prefab arrives.
                    AssetsManager.LoadingAsset<GameObject>("prefabs", "ShopItemsDiaCell", (prefab) =>
                    {
                        this._rectContentsParent.transform.RemoveChildrens();
                        this._rectContentsParent.anchoredPosition = Vector2.zero;
                        // ファーストアイテムがある場合は優先的につくる
                        if (SystemManager.IsFirstDiaItemPurcharse == false)
                        {
                            var firstItemCell = Instantiate(prefab).GetComponent<ShopItemCell>();
                            firstItemCell.Type = ShopItemType.Dia;
                            firstItemCell.Dia = Google2u.Dias.Instance.GetRow(Google2u.Dias.rowIds.ID_7);
                            firstItemCell.ShopDiaEvent = PurchaseDia;
                            firstItemCell.SetParent(this._rectContentsParent);
                        }

                        // 特別なアイテムは省いて編集
                        Google2u.Dias.Instance.Rows.FindAll((row) =>
                        {
                            bool val = true;
                            return (row._Special != val);
                        })
                        .ForEach((row) =>
                        {
                            var cell = Instantiate(prefab).GetComponent<ShopItemCell>();
                            cell.Type = ShopItemType.Dia;
                            cell.Dia = row;
                            cell.ShopDiaEvent = PurchaseDia;
                            cell.SetParent(this._rectContentsParent);
                        });

                    });
                    break;
                case ShopItemType.SupportItem:
                    AssetsManager.LoadingAsset<GameObject>("prefabs", "ShopItemsSupportItemCell", (prefab) =>
                    {
                        this._rectContentsParent.transform.RemoveChildrens();
                        this._rectContentsParent.anchoredPosition = Vector2.zero;

                        Google2u.SupportItems.Instance.Rows.ForEach((row) =>
                        {
                            // The Medalbox row is hidden once SupportItems has its key, the enum
                            // value as a plain decimal string ("D"), so an enum value of n gives
                            // the key "n".
                            if (row._SupportItemID == (int)SupportItemType.Medalbox && GameManager.SaveData.SupportItems.ContainsKey(((int)SupportItemType.Medalbox).ToString("D")))
                            {
                                return;
                            }
                            var cell = Instantiate(prefab).GetComponent<ShopItemCell>();
                            cell.Type = ShopItemType.SupportItem;
                            cell.SupportItem = row;
                            cell.ShopSupportItemEvent = PurchaseSupportItem;
                            cell.SetParent(this._rectContentsParent);
                        });
                    });
                    break;
            }
        }

        /// <summary>
        /// This only starts the store purchase by the row's identifier; diamonds are credited later
        /// in PurchaseComplete.
        /// </summary>
        private void PurchaseDia(Google2u.DiasRow dia)
        {
            SoundManager.PlaySE("system_ok");

            // ダイヤの購入リスト呼び出し
            PurchaseManager.BuyItem(dia._Identifier);
        }

        private void PurchaseSupportItem(Google2u.SupportItemsRow supportItem)
        {
            SoundManager.PlaySE("system_ok");
            // Exchange items use a Yes/No dialog, the Caw item is paid in farm money, and every
            // other item is paid in diamonds with an option to use it at once.
            switch ((SupportItemType)supportItem._SupportItemID)
            {
                case SupportItemType.ExchangeDiaToMoney:
                case SupportItemType.ExchangeDiaToMoney_x10:
                    var purchaseMessage = string.Format("<size=54>「{0}」</size>\n<size=44>{1}</size>\n<size=44>交換しますか？</size>", supportItem._Name, supportItem._Description);
                    var dialogYesNo = DefaultDialog.Create(DialogStyle.YesNo, purchaseMessage);
                    dialogYesNo.SetButtonYes(string.Empty, () =>
                    {
                        Google2uExtends.Purchase(supportItem);
                        // Money is read after Purchase but before Use, so the dialog shows salary
                        // before and after Use, for example "1,000円 → 1,500円".
                        var homeSceneBefore = GameManager.SaveData.Money;
                        if (Google2uExtends.Use(supportItem))
                        {
                            this._txtDiaValue.text = string.Format("{0}個", GameManager.SaveData.Dia.ToString("#,0"));
                            HomeScene.HomeStatusUpdate();
                            DefaultDialog.Create(DialogStyle.OK, string.Format("給与が増えました。\n\n<size=44>{0}円</size> → <size=52>{1}円</size>\n", homeSceneBefore.ToString("#,0"), GameManager.SaveData.Money.ToString("#,0"))).Show();
                        }
                    });
                    dialogYesNo.Show();
                    break;
                case SupportItemType.Caw:
                    var purchaseMessageFarm = string.Format("<size=54>「{0}」</size>\n<size=44>{1}</size>\n<size=44>農業資産 {2}円 と交換しますか？</size>", supportItem._Name, supportItem._Description, supportItem._Money.ToString("#,0"));
                    var dialogYesNoFarm = DefaultDialog.Create(DialogStyle.YesNo, purchaseMessageFarm);
                    dialogYesNoFarm.SetButtonYes(string.Empty, () =>
                    {
                        // 農場資産が足りなかったらアラート
                        if (GameManager.SaveData.FarmMoney < (ulong)supportItem._Money)
                        {
                            DefaultDialog.Create(DialogStyle.OK, "農場資産が足りないため\n購入出来ませんでした...").Show();
                        }
                        else
                        {
                            PurchaseItem(supportItem);
                            UIManager.UnloadScene(SceneName.Shop, 0.0f, false, () =>
                            {
                                HomeScene.HomeStatusUpdate();
                                SystemManager.ShowHeaderAD(false);
                                SystemManager.ShowAMoAdNatural(true);
                            });
                        }
                    });
                    dialogYesNoFarm.Show();
                    break;
                default:
                    // Argument {4} adds "×" and the count only when _Count is above 1, so a count
                    // of 3 shows "×3" and a count of 1 shows nothing; {3} is the number already
                    // held.
                    var purchaseMessageDia = string.Format("<size=54>「{0}{4}」</size>\n<size=44>{1}</size>\n<size=44>ダイヤ {2}個 と交換しますか？</size>\n<size=40>現在 {3}個 保有</size>", supportItem._Name, supportItem._Description, supportItem._Dia.ToString("#,0"), Google2uExtends.Count(supportItem).ToString("#,0"), supportItem._Count > 1 ? "×" + supportItem._Count.ToString("#,0") : string.Empty);
                    // Yes buys only; the extra button buys and uses at once by passing doPlay true
                    // to PurchaseItem.
                    var dialogEvents = DefaultDialog.Create(DialogStyle.Events, purchaseMessageDia);
                    dialogEvents.SetButtonYes(string.Empty, () =>
                    {
                        PurchaseItem(supportItem);
                    });
                    dialogEvents.SetButtonEvent("購入して使う", () =>
                    {
                        PurchaseItem(supportItem, true);
                    });
                    dialogEvents.Show();
                    break;
            }
        }

        /// <summary>
        /// Buys first, then flags the support-item "new" icon for the listed items; AutoHarvest is
        /// flagged only when it is not being used at once. The home status and diamond counter are
        /// refreshed either way.
        /// </summary>
        private void PurchaseItem(Google2u.SupportItemsRow supportItem, bool doPlay = false)
        {
            Google2uExtends.Purchase(supportItem);

            switch (supportItem._SupportItemID)
            {
                case (int)SupportItemType.MoneyUp1:
                case (int)SupportItemType.VegetableRateUp2:
                case (int)SupportItemType.VegetableRateUp5:
                    HomeScene.ShowNewIconSupportItem(true);
                    break;
                case (int)SupportItemType.AutoHarvest:
                    if (!doPlay)
                    {
                        HomeScene.ShowNewIconSupportItem(true);
                    }
                    break;
            }

            HomeScene.HomeStatusUpdate();
            this._txtDiaValue.text = string.Format("{0}個", GameManager.SaveData.Dia.ToString("#,0"));

            if (doPlay)
            {
                // 即時使用を選んだときのみアイテムを消化する
                Google2u.SupportItemsRow usedSupportItem = null;
                // If the same item's effect is still active, usedSupportItem points at the item
                // itself; otherwise the two rate-ups exclude each other, so buying RateUp2 while
                // RateUp5 is active reports RateUp5, and the reverse.
                if (GameManager.SaveData.UsingSupportItems.ContainsKey(Google2uExtends.SupportItemID(supportItem).ToString("D")))
                {
                    usedSupportItem = supportItem;
                }
                else
                {
                    switch ((SupportItemType)Google2uExtends.SupportItemID(supportItem))
                    {
                        case SupportItemType.VegetableRateUp2:
                            // RateUp2が増やそうとしている時にRateUp5が残っていたら
                            if (GameManager.SaveData.UsingSupportItems.ContainsKey(((int)SupportItemType.VegetableRateUp5).ToString("D")))
                            {
                                // RateUp2が使用できない旨をアナウンスする
                                usedSupportItem = Google2u.SupportItems.Instance.Rows.Find((row) => Google2uExtends.SupportItemID(row) == (int)SupportItemType.VegetableRateUp5);
                            }
                            break;
                        case SupportItemType.VegetableRateUp5:
                            // RateUp5が増やそうとしている時にRateUp2が残っていたら
                            if (GameManager.SaveData.UsingSupportItems.ContainsKey(((int)SupportItemType.VegetableRateUp2).ToString("D")))
                            {
                                // RateUp5が使用できない旨をアナウンスする
                                usedSupportItem = Google2u.SupportItems.Instance.Rows.Find((row) => Google2uExtends.SupportItemID(row) == (int)SupportItemType.VegetableRateUp2);
                            }
                            break;
                    }
                }

                // Only with no conflict is the item used; if Use returns true the ads are reset
                // and the current scene is unloaded. On a conflict the bought item stays in stock
                // and the dialog names the active one.
                if (usedSupportItem == null)
                {
                    if (Google2uExtends.Use(supportItem))
                    {
                        SystemManager.ShowHeaderAD(false);
                        SystemManager.ShowAMoAdNatural(true);
                        UIManager.UnloadNowScene(0.0f, false);
                    }
                }
                else
                {
                    DefaultDialog.Create(DialogStyle.OK, string.Format("「{0}」の効果が\nまだ残っているため、\n使用できませんでした。<size=44>\n\n（アイテムは追加されました。）</size>", usedSupportItem._Name)).Show();
                }
            }
        }

        /// <summary>
        /// Finds the pack by store product id, credits it through Google2uExtends.Add, shows its
        /// count and refreshes the counter and, when a HomeScene instance exists, the home status.
        /// </summary>
        private void PurchaseComplete(string productId)
        {
            var dia = Google2u.Dias.Instance.Rows.Find((row) => row._Identifier == productId);

            Google2uExtends.Add(dia);
            DefaultDialog.Create(DialogStyle.OK, string.Format("ダイヤを {0}個 追加しました！", dia._Count)).Show();
            this._txtDiaValue.text = string.Format("{0}個", GameManager.SaveData.Dia.ToString("#,0"));
            if (HomeScene.Instance != null)
            {
                HomeScene.HomeStatusUpdate();
            }

            // A special pack sets IsFirstDiaItemPurcharse, and the rebuild then leaves out the
            // first-item cell added in ContentsUpdate.
            if (dia._Special == true)
            {
                SystemManager.IsFirstDiaItemPurcharse = true;
                ContentsUpdate();
            }
        }
    }
}
