/*
 * Handles the Utage SendMessage command named InputField by showing a name entry panel. The
 * scenario is held until a non-empty text is confirmed. OnDoCommand opens the panel, OnWait
 * reports _isWait back to the engine, and OnAgingInput hides the panel. Confirming writes the text
 * into the scenario parameter named by the command's Arg2 and copies player_name into the save
 * data. It then closes the panel and releases the wait, even when the parameter is not found.
 */
using Utage;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Arukoi;

public class UtageInputField : MonoBehaviour 
{
    public AdvEngine engine;

    public GameObject ParentObject;
    public InputField inputFiled;
    public Button btnDone;

    bool _isWait = false;

    private void Awake()
    {
        if (ParentObject != null)
        {
            ParentObject.gameObject.SetActive(false);
        }
    }

    void OnDoCommand(AdvCommandSendMessage command)
    {
        switch (command.Name)
        {
            case "InputField":
                engine.UiManager.IsInputFieldWindow = true;
                InputFileld(command);
                break;

            default:
                Debug.Log("Unknown Message:" + command.Name);
                break;
        }
    }

    void OnWait(AdvCommandSendMessage command)
    {
        switch (command.Name)
        {
            case "InputField":
                command.IsWait = _isWait;
                break;

            default:
                command.IsWait = false;
                break;
        }
    }

    void OnAgingInput(AdvCommandSendMessage command)
    {
        switch (command.Name)
        {
            case "InputField":
                ParentObject.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    void InputFileld(AdvCommandSendMessage command)
    {
        _isWait = true;
        ParentObject.gameObject.SetActive(true);

        // If a name is already saved, it is filled in with the controls locked. After half a
        // second it is submitted automatically through onEndEdit.
        if (!string.IsNullOrEmpty(GameManager.SaveData.Name))
        {
			inputFiled.text = GameManager.SaveData.Name;

			inputFiled.interactable = false;
            btnDone.interactable = false;

            CoroutineCommon.CallWaitForSeconds(0.5f, () =>
                {
                    inputFiled.interactable = true;
                    btnDone.interactable = true;
                    inputFiled.onEndEdit.Invoke(GameManager.SaveData.Name);
                }
            );
        }

		// Listeners are cleared so each command keeps one handler bound to its own Arg2. The
		// delayed invoke above fires later, after this listener is in place.
		inputFiled.onEndEdit.RemoveAllListeners();
		inputFiled.onEndEdit.AddListener((string text) =>
			{
                if (!string.IsNullOrEmpty(text))
                {
                    OnEndEditInputFiled(command.Arg2, text);
                }
                else
                {
                    inputFiled.Select();
                }
			}
		);
    }

    void OnEndEditInputFiled(string paramName, string text)
    {
        engine.UiManager.IsInputFieldWindow = false;

        Debug.Log(paramName);

        if (!engine.Param.TrySetParameter(paramName, text))
        {
            Debug.LogError(paramName + "is not found");
        }
        else
        {
            GameManager.SaveData.Name = engine.Param.GetParameter("player_name") as string;
        }

        ParentObject.gameObject.SetActive(false);
		_isWait = false;
    } 
}
