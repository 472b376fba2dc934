/*
 * Sends the assigned AdvEngine to a named scenario label and logs the jump.
 */
using UnityEngine;
using Utage;

//デバック用に指定ラベルに移動するスクリプト。
public class DebugJump : MonoBehaviour
{
    /// <summary>
    /// 対話エンジン
    /// </summary>
    public AdvEngine _advEngine;

    public void OnJump(string labelName)
    {
        _advEngine.JumpScenario(labelName);
        Debug.Log("デバッグ移動開始:" + labelName);
    }
}
