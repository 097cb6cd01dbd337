/*
 * Quit confirmation: OK calls Application.Quit, which does nothing in the Editor, and Cancel shows
 * the quit dialog by its DialogueString key.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogQuitApp : MonoBehaviour
{
    public Button btnOk;
    public Button btnCancel;

    void Start()
    {
        btnOk.onClick.AddListener(() =>
        {
            CallQuit();
            SoundManager.Instance.SoundClickButton();
        });

        btnCancel.onClick.AddListener(() =>
        {
            DialogueManager.Instance.DisplayDialogue(DialogueString.quitDlg);
            SoundManager.Instance.SoundClickButton();
        });
    }

    void CallQuit()
    {
        Application.Quit();
    }
}
