/*
 * Lists the player's saved scenario roots: Start clears the content parent, loads the
 * MemoryItemCell prefab from the "prefabs" bundle and adds one cell per ScenarioRoots entry except
 * the last.
 */
using System.Linq;
using JALRERA;
using JALRERA.Manager;
using JALRERA.Utility;
using UnityEngine;

namespace JALRERA.Arukoi
{
    public class MemoryScene : BaseScene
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

            AssetsManager.LoadingAsset<GameObject>("prefabs", "MemoryItemCell", (prefab) =>
            {
                GameManager.SaveData.ScenarioRoots.ForEach((sinarioRoot) =>
                {
                    // With roots A, B, C, cells are made for A and B; any entry equal to the last
                    // one is skipped too.
                    if (GameManager.SaveData.ScenarioRoots.Last() != sinarioRoot)
                    {
                        var cell = Instantiate(prefab).GetComponent<MemoryItemCell>();
                        cell.Item = sinarioRoot;
                        cell.SetParent(this._rectContentsParent);
                    }
                });
            });
        }
    }
}
