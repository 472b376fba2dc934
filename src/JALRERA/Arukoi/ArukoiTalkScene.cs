using System.Collections.Generic;
using JALRERA.Manager;
using UnityEngine;
using Utage;

namespace JALRERA.Arukoi
{
    /// <summary>
    /// Talk screen: plays GameManager.ScenariosRow (the prologue when it is null), records the choice
    /// made, or in a replay picks the recorded one again, and goes back to Home at the end.
    /// </summary>
    public class ArukoiTalkScene : BaseScene
    {
        [SerializeField]
        private AdvEngine _engine;
        [SerializeField]
        private AdvUguiSelection _selectionPrefab;

        private List<AdvUguiSelection> _selections = new List<AdvUguiSelection>();

        private void Start()
        {
            _engine.SelectionsOffered += ShowSelections;
            _engine.ScenarioEnded += () => UIManager.LoadScene(SceneName.Home);
            _engine.JumpScenario(GameManager.ScenariosRow != null ? GameManager.ScenariosRow._Code : "Prologue1");
        }

        private void ShowSelections(List<AdvSelection> selections)
        {
            var row = GameManager.ScenariosRow;
            // A replay is a route that already holds this episode's charm level; its choice is picked again.
            int selectedIndex = -1;
            bool isReplay = row != null && GameManager.SelectScenarioRoot != null
                && GameManager.SelectScenarioRoot.TryGetValue(row._CharmLevel.ToString("D"), out selectedIndex);

            selections.ForEach((selection) =>
            {
                var item = Instantiate(_selectionPrefab, transform);
                item.Init(selection, (clicked) =>
                {
                    if (!isReplay && row != null)
                    {
                        GameManager.SaveData.SelectedScenarioRoot(row._CharmLevel, selections.IndexOf(clicked.Data));
                    }
                    _selections.ForEach((each) => Destroy(each.gameObject));
                    _selections.Clear();
                    _engine.Select(clicked.Data);
                });
                if (isReplay)
                {
                    if (selections.IndexOf(selection) == selectedIndex)
                    {
                        item.OnInitSelected(Color.yellow);
                    }
                    else
                    {
                        item.OnInitNonSelected(Color.gray);
                    }
                }
                _selections.Add(item);
            });
        }
    }
}
