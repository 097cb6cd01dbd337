/*
 * Keeps one inactive copy of every dialogue prefab under this object and shows or hides them by
 * scaling with DOTween. A dialogue opens when the parent of the scaled transform is activated and
 * the transform tweens to scale 1. It closes when the transform tweens to 0, and the parent is
 * deactivated once that tween ends. Dialogues are looked up by the object name copied from the
 * prefab, which the DialogueString constants match. Escape opens the pause dialog during gameplay
 * unless the player is dead, and the quit dialog on other screens.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DialogueManager : MonoBehaviour {
    public static DialogueManager m_Instance;

    public static DialogueManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<DialogueManager>();
            }

            return m_Instance;
        }
    }
    public List<GameObject> m_DialogueData;
    public List<GameObject> m_DialogueList;

    public float durationScale = 1f;
    public Ease easeStyle = Ease.Linear;

    void Start()
    {
        InitDialogue();
    }

    private void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so a long press runs this once.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(UIsManager.Instance.targetScreen.name== Screens.gamePlay)
            {
                if (Game.Instance.isDead)
                    return;
                DisplayDialogue(DialogueString.pauseGame, 1f);
                Game.Instance.Pause();
            }    
            else
            {
                DisplayDialogue(DialogueString.quitDlg, 1);
            }

        }    
    }

    /// <summary>
    /// Each copy takes its prefab's exact name because Instantiate appends "(Clone)" and every
    /// lookup here goes by name.
    /// </summary>
    public void InitDialogue()
    {
        m_DialogueList = new List<GameObject>();
        foreach (GameObject dialogue in m_DialogueData)
        {
            GameObject obj = Instantiate(dialogue, transform);
            obj.name = dialogue.name;
            obj.SetActive(false);
            m_DialogueList.Add(obj);
        }
    }

    public Transform GetDialogueTransform(string strDlg)
    {
        // The name must belong to a created dialogue: Find returns null for an unknown name, and
        // reading .transform then throws.
        return m_DialogueList.Find(x => x.name == strDlg).transform;
    }

    public void ShowDialogue(Transform dialog)
    {
        dialog.gameObject.SetActive(true);
    }

    public void HideDialogue(Transform dialog)
    {
        dialog.gameObject.SetActive(false);
    }

    public bool CheckEnableDialogue(string strDlg)
    {
        return m_DialogueList.Find(x => x.name == strDlg).activeSelf;
    }

    /// <summary>
    /// delta is the target scale: 1 activates the parent first and grows, 0 shrinks and deactivates
    /// the parent when done. The transform passed is the scaled child, not the dialog root.
    /// </summary>
    public void DisplayDialogue(Transform dialogue, float delta = 0)
    {
        if(delta==1)
        {
            ShowDialogue(dialogue.parent);
        }
        else
        {
            // Closing refreshes the target screen's language before the shrink starts.
            UIsManager.Instance.UpdateLanguageTargetScreen();
        }
        dialogue.DOScale(delta, durationScale).SetEase(easeStyle).OnComplete(() =>
        {
            if (delta == 0)
            {
                HideDialogue(dialogue.parent);
            }
        });
    }

    
    public void DisplayDialogue(string dialogueName, float delta = 0, System.Action callback = null)
    {
        // The named object is the dialog root; its first child is the part that scales.
        Transform dialogue = GetDialogueTransform(dialogueName).GetChild(0);

        if (delta == 1)
        {
            ShowDialogue(dialogue.parent);
        }


        dialogue.DOScale(delta, durationScale).SetEase(easeStyle).OnComplete(() =>
        {
            if (delta == 0)
            {
                if (callback != null)
                {
                    callback();
                }

                HideDialogue(dialogue.parent);
                // Closing the game-over or pause dialog returns to the main screen, after the
                // callback has run and the dialog is hidden.
                if (dialogueName == DialogueString.gameOverDlg
                || dialogueName == DialogueString.pauseGame)
                {
                    UIsManager.Instance.DisplayScreen(Screens.main);
                    
                }
            }
        });
    }
}
