/*
 * Refreshes the home header's three counters (farm money, personal money and diamonds) from the
 * saved data whenever StatusUpdate is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
    public class HomeHeader : MonoBehaviour
    {
        /// <summary>
        /// 農場総合収益金.
        /// </summary>
        [SerializeField] private Text _txtFarmMoney;

        /// <summary>
        /// 農場自身のポケットマネー.
        /// </summary>
        [SerializeField] private Text _txtPersonalMoney;
        
        /// <summary>
        /// クリスタル(ダイヤ)所持数.
        /// </summary>
        [SerializeField] private Text _txtDia;

        /// <summary>
        /// ステータスを再更新.
        /// </summary>
        public void StatusUpdate()
        {
            // The #,0 format adds thousands separators, so 1234567 shows as 1,234,567円.
            _txtFarmMoney.text = GameManager.SaveData.FarmMoney.ToString("#,0") + "円";

            _txtPersonalMoney.text = GameManager.SaveData.Money.ToString("#,0") + "円";

            _txtDia.text = GameManager.SaveData.Dia.ToString("#,0") + "個";
        }
    }
}
