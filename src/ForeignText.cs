/*
 * Translates a TextMesh, using its text as a key into Language, and translates it again on every
 * language event. Start captures the key. UpdateText treats whatever text is shown at that moment
 * as the new key.
 */
using UnityEngine;

public class ForeignText : MonoBehaviour
{
    TextMesh textMesh;
    string startString;

    void Awake()
    {
        textMesh = GetComponent<TextMesh>();
    }

    void Start()
    {
        startString = textMesh.text;
        Language.LangEvent.AddListener(LoadString);
        LoadString();
    }

    void LoadString()
    {
        textMesh.text = Language.instance.GetString(startString);
    }

    public void UpdateText()
    {
        // Call this only after writing an untranslated key into the mesh, because the current text
        // becomes the lookup key.
        startString = textMesh.text;
        LoadString();
    }
}
