/*
 * Sets a Text to the Language entry for the language UIsManager reports, refreshing on every
 * enable; an unassigned Text is taken from this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertLanguage : MonoBehaviour
{
    /* Text that will store in game */
    public Text contents;
    public Language languages;

    public void UpdateLanguage()
    {
        if (contents == null)
        {
            contents = GetComponent<Text>();
        }

        contents.text = languages.GetLanguage(UIsManager.Instance.GetLanguage());
    }

    private void OnEnable()
    {
        UpdateLanguage();
    }
}
