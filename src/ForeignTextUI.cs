/*
 * Shows a translated Text label, keeping its starting text as the lookup key and translating it
 * again each time the language event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForeignTextUI : MonoBehaviour
{
    Text textMesh;
    string startString;

    void Awake()
    {
        textMesh = GetComponent<Text>();
    }

    private void Start()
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
        // Whatever text is showing now becomes the new key, so assign the untranslated text first
        // and then call this.
        startString = textMesh.text;
        LoadString();
    }
}
