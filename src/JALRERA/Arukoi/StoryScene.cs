/*
 * Builds the story list: Start clears the content parent, loads the StoryItemCell prefab, adds the
 * "Prologue1" scenario first, then one cell for each scenario whose _Enable is true, in table
 * order.
 */
using JALRERA.Manager;
using JALRERA.Utility;
using UnityEngine;

namespace JALRERA.Arukoi
{
    public class StoryScene : BaseScene
    {
        [SerializeField]
        private RectTransform _rectContentsParent;

        private void Start()
        {
            ContentsUpdate();
        }

        private void ContentsUpdate()
        {
            this._rectContentsParent.RemoveChildrens();
            AssetsManager.LoadingAsset<GameObject>("prefabs", "StoryItemCell", (prefab) =>
            {
                var prologue = Instantiate(prefab).GetComponent<StoryItemCell>();
                // Find returns null when no row has this code, and the cell is still added; an
                // enabled Prologue1 row also appears again below.
                prologue.Item = Google2u.Scenarios.Instance.Rows.Find(row => row._Code == "Prologue1");
                prologue.SetParent(this._rectContentsParent);
                
                Google2u.Scenarios.Instance.Rows.FindAll((scenario) => scenario._Enable == true).ForEach((scenario) =>
                {
                    var cell = Instantiate(prefab).GetComponent<StoryItemCell>();
                    cell.Item = scenario;
                    cell.SetParent(this._rectContentsParent);
                });
            });
        }
    }
}
