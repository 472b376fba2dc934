/*
 * Builds one key/value row for a dialog by instantiating the prefab that UIManager holds and
 * filling its two text fields.
 */
using JALRERA.Manager;
using JALRERA.UI;
using UnityEngine;
using UnityEngine.UI;

public class DialogKeyValueText : ContentChildren
{
    [SerializeField] private Text _txtKey;
    [SerializeField] private Text _txtValue;
    [SerializeField] private LayoutElement _layoutElement;

    public static DialogKeyValueText Create(string key, string value, int width = 800)
    {
        GameObject obj = UnityEngine.Object.Instantiate(UIManager.DialogKeyValueTextPrefab);
        DialogKeyValueText keyValueText = obj.GetComponent<DialogKeyValueText>();
        keyValueText._txtKey.text = key;
        keyValueText._txtValue.text = value;
        // The width becomes the row's layout minimum, so it can grow wider but not narrower than
        // that; the default is 800.
        keyValueText._layoutElement.minWidth = width;
        return keyValueText;
    }
}
