/*
 * Types out a message one character at a time beside a navigator portrait, with a blinking next
 * arrow. It runs either a single message or a tutorial sequence made of every Tutorials row in the
 * same scene as the given row. OnClickNext first finishes typing the current page, then moves to
 * the next page, and after the last page runs the finished callback. The start and end callbacks
 * fire around the typing of each page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Arukoi;
using JALRERA.Arukoi.Data;
using JALRERA.Manager;
using JALRERA.Utility;
using Google2u;

public class MessageBox : MonoBehaviour
{
    const string NavigaterName = "お父さん";
    [SerializeField] private Text _txtCharacterName;
    [SerializeField] private Text _txtMessage;
    [SerializeField] private Button _btnNextArrow;
    [SerializeField] private RawImage _imgNavigater;
    /// <summary>
    /// Position within tutorialData; every Show resets it to 0.
    /// </summary>
    private int _tutorialIndex = 0;
    /// <summary>
    /// False while a page is typing. OnClickNext sets it to end the typing early, and Message sets
    /// it when the page is complete so the next tap advances.
    /// </summary>
    private bool _onSkip       = false;
    private string _messageText;
    private Action _messageFinished;
    private Action _messageTextStart;
    private Action _messageTextEnd;


    private List<TutorialsRow> tutorialData = new List<TutorialsRow>();


    #region Unity Mono

    private void Start()
    {
        // Fades the arrow's alpha from 1 to 0 and back once a second, endlessly; iTween passes
        // each value to ArrowAnimation.
        iTween.ValueTo(_btnNextArrow.gameObject, 
            iTween.Hash(
            "from", 1.0f, 
            "to", 0.0f, 
            "islocal", true, 
            "time", 1.0f, 
            "onupdate", "ArrowAnimation", 
            "onupdatetarget", gameObject, 
            "looptype", iTween.LoopType.pingPong));
    }

    #endregion

    #region Initialize

    private void Show(Action messageFinished = null, Action messageTextStart = null, Action messageTextEnd = null)
    {
        _tutorialIndex = 0;
        _messageFinished = messageFinished;
        _messageTextStart = messageTextStart;
        _messageTextEnd = messageTextEnd;

        // The arrow is hidden here and re-enabled one frame after the coroutine starts.
        _btnNextArrow.gameObject.SetActive(false);

        _txtMessage.text = string.Empty;
        _imgNavigater.color = Color.white;

        StartCoroutine(StartMessage());
    }

    public void Show(string message, Action messageFinished = null, Action messageTextStart = null, Action messageTextEnd = null, bool isBoy = true)
    {
        // A null tutorialData selects single-message mode in both Message and OnClickNext.
        tutorialData         = null;

        _txtCharacterName.text = NavigaterName;

        _messageText = message;
        Show(messageFinished, messageTextStart, messageTextEnd);
    }

    public void Show(TutorialsRow startTutorial, Action messageFinished, Action messageTextStart = null, Action messageTextEnd = null)
    {
        // The sequence starts at the scene's first row, whichever row of that scene was passed in.
        tutorialData = Tutorials.Instance.Rows.FindAll(t => t._Scene == startTutorial._Scene);

        Show(messageFinished, messageTextStart, messageTextEnd);
    }

    private void ArrowAnimation(float value)
    {
        var color = _btnNextArrow.GetComponent<Image>().color;
        color.a = value;
        _btnNextArrow.GetComponent<Image>().color = color;
    }

    #endregion

    #region Message

    IEnumerator StartMessage()
    {
        CoroutineCommon.CallWaitForOneFrame(() =>
            {
                _btnNextArrow.gameObject.SetActive(true);
        });

        yield return Message();
    }

    IEnumerator Message()
    {
        _txtMessage.text = string.Empty;

        if (tutorialData != null)
        {
            if (_tutorialIndex < tutorialData.Count )
            {
                
                _messageText = tutorialData[_tutorialIndex]._Text;
                

                if (_txtCharacterName != null)
                {
                    bool isNavigater = tutorialData[_tutorialIndex]._Name == NavigaterName;

                    // Rows spoken by NavigaterName show that name with a white portrait; any other
                    // row shows the player's saved name and greys the portrait.
                    _txtCharacterName.text = isNavigater ? NavigaterName : GameManager.SaveData.Name;
                    _imgNavigater.color = isNavigater ? Color.white : Color.gray;
                }
            }
        }

        if (_messageTextStart != null)
            _messageTextStart();
        
        _onSkip = false;

        var messageIndex = 0;
        // Adds one character every 0.1 seconds with a typing sound, so a 20-character page takes
        // about 2 seconds unless skipped. The loop ends when the text matches, when _onSkip is
        // set, or when all characters are used.
        while (_txtMessage.text != _messageText && !_onSkip)
        {
            SoundManager.PlaySE("text_key_type");

            if (messageIndex < _messageText.Length)
            {
                _txtMessage.text += _messageText[messageIndex];
                messageIndex++;
            }
            else {
                break;
            }

            yield return new WaitForSeconds(0.1f);
        }

        // Fills in the rest of the text after a skip.
        _txtMessage.text = _messageText;

        if (_messageTextEnd != null)
            _messageTextEnd();

        // Marks the page done so the next OnClickNext advances instead of skipping.
        _onSkip = true;
    }

    #endregion

    #region Event

    public void OnClickNext()
    {
        if (tutorialData != null)
        {
            if (!_onSkip)
            {
                _onSkip = true;
            }
            else if (tutorialData.Count == _tutorialIndex + 1)
            {
                // With three pages, a tap on finished page index 2 meets Count == 2 + 1 and runs
                // the finished callback instead of advancing.
                SoundManager.PlaySE("system_ok");
                _btnNextArrow.gameObject.SetActive(false);

                if (_messageFinished != null)
                    _messageFinished();
            }
            else
            {
                _tutorialIndex++;

                SoundManager.PlaySE("system_ok");
                // A page still typing (two quick taps) stops before the next one starts.
                StopAllCoroutines();
                // Starts typing the page at the new _tutorialIndex.
                StartCoroutine(Message());
            }
        }
        else
        {
            // In single-message mode the first tap finishes the typing, and the next tap ends the
            // message.
            if (!_onSkip)
            {
                _onSkip = true;
            }
            else
            {
                SoundManager.PlaySE("system_ok");
                _btnNextArrow.gameObject.SetActive(false);

                if (_messageFinished != null)
                    _messageFinished();
            }
        }
    }

    #endregion

}
