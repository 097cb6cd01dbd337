/*
 * Pause dialog: OK asks DialogueManager to show the pauseGame dialog, and Cancel closes this
 * dialog and resumes the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogPause : MonoBehaviour
{
    public Button btnOk;
    public Button btnCancel;

    public Transform child;

    void Start()
    {
        btnOk.onClick.AddListener(() =>
        {
            ExitGame();
            SoundManager.Instance.SoundButtonBack();
        });

        btnCancel.onClick.AddListener(() =>
        {
            ResumeGame();
            SoundManager.Instance.SoundClickButton();
        });
    }

    public void ResumeGame()
    {
        DialogueManager.Instance.DisplayDialogue(child);
        Game.Instance.Resume();
    }

    public void ExitGame()
    {
        DialogueManager.Instance.DisplayDialogue(DialogueString.pauseGame);
    }
}
