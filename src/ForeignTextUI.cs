/*
 * Shows a translated Text label, keeping its starting text as the lookup key and translating it
 * again each time the language event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForeignTextUI : MonoBehaviour
{
    Text uiText;
    string startString;

    void Awake()
    {
        uiText = GetComponent<Text>();
    }

    private void Start()
    {
        startString = uiText.text;
        Language.LangEvent.AddListener(LoadString);
        LoadString();
    }

    void LoadString()
    {
        uiText.text = Language.instance.GetString(startString);
    }

    public void UpdateText()
    {
        // Whatever text is showing now becomes the new key, so assign the untranslated text first
        // and then call this.
        startString = uiText.text;
        LoadString();
    }
}
