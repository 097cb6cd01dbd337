/*
 * Top bar shown during play. The pause button pauses Game and opens the pause dialog unless the
 * player is dead. UpdateTopGamePlay takes new fish and gold counts and rewrites the fish text only
 * when the count changes. Enabling the object resets both counts to zero once UIsManager exists,
 * and StopAnimation shows the environment again, starts loading and hides this screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GamePlay : MonoBehaviour
{
    public static GamePlay m_Instance;
    public Button btnPause;
    public Text m_TxtFishItems;
    public ConvertLanguage[] m_Texts;

    public static GamePlay Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<GamePlay>();
            }

            return m_Instance;
        }
    }

    public Ease easeStyle = Ease.Linear;

    public void StopAnimation()
    {
        UIsManager.Instance.m_Environment.SetActive(true);
        UIsManager.Instance.Loading();
        gameObject.SetActive(false);
    }
    public int food;
    public int gold;

    void Start()
    {
        btnPause.onClick.AddListener(() =>
        {
            ShowDialogPause();
        });
    }

    private void ShowDialogPause()
    {
        if (Game.Instance.isDead)
            return;
        Game.Instance.Pause();
        DialogueManager.Instance.DisplayDialogue(DialogueString.pauseGame, 1);
    }
    public void Init()
    {
        m_TxtFishItems.text = "0";
        food = 0;
        gold = 0;
    }

    public void UpdateFood(int newFood)
    {
        // An equal value returns early, so the text is rewritten only on a real change.
        if (newFood == food)
            return;
        food = newFood;
        m_TxtFishItems.text = food.ToString();
    }

    public void UpdateGold(int newGold)
    {
        if (newGold == gold)
            return;
        // Gold is only stored; no text shows it here.
        gold = newGold;
    }

    public void UpdateTopGamePlay(int newFood, int newGold)
    {
        UpdateFood(newFood);
        UpdateGold(newGold);
    }
    private void OnEnable()
    {       
        if (UIsManager.Instance == null)
            return;
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
        Init();
    }
}
