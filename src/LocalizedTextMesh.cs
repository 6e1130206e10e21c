/*
 * On Awake, replaces the sibling TextMesh's text with the string Language.Get returns for
 * keyValue; a null key is logged and leaves the text unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class LocalizedTextMesh : MonoBehaviour
{
    public string keyValue;
    public void Awake(){
        LocalizeTextMesh(keyValue);
    }
    public void LocalizeTextMesh(string keyValue)
    {
        if (keyValue == null)
        {
            Debug.LogError("Please set the KeyValue that should be used for this TextMesh (" + this.name + ")");
            return;
        }

        TextMesh myTextMesh = this.gameObject.GetComponent<TextMesh>();
        myTextMesh.text = Language.Get(keyValue);
    }
}
