/*
 * Closes a warning dialog: its button shrinks the child panel to scale zero through
 * DialogueManager and plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogWarningBuy : MonoBehaviour {
    public Button btnWarningBuy;
    public Transform child;
    public ConvertLanguage[] m_Texts;
	// Use this for initialization
	void Start () {
        btnWarningBuy.onClick.AddListener(() => 
        {
            DialogueManager.Instance.DisplayDialogue(child, 0f);
            SoundManager.Instance.SoundClickButton();
        });
	}
    private void OnEnable()
    {
        if (UIsManager.Instance == null)
            return;
        // Children are gathered only when no texts were assigned, and the lookup is skipped while
        // UIsManager is absent.
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
    }
}
