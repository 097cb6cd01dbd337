/*
 * Game-over tally dialog. On enable InitInfo zeroes the labels, reads gold and the fish count,
 * converts fish to gold and animates the numbers in sequence. The double button plays a rewarded
 * video and hides itself; DoubleGold doubles m_Total, and Continue grants whatever m_Total holds
 * at that time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogGameOver : MonoBehaviour {
    public static DialogGameOver m_Instance;

    public Button btnContinue;
    public Button btnDouble;

    public Ease easeStyle = Ease.Linear;

    public Text m_TxtGold;
    public Text m_TxtFish;
    public Text m_TxtTotal;
    public Text m_TxtFToG;

    /// <summary>
    /// Divisor for fish-to-gold; it must be nonzero.
    /// </summary>
    public int fishChangeValue = 1;

    int m_Total;
    int m_GoldOfFish;

    public Transform child;

    public ConvertLanguage[] m_Texts;

    public static DialogGameOver Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<DialogGameOver>();
            }
            return m_Instance;
        }
    }

    void Start()
    {
        btnContinue.onClick.AddListener(() =>
        {
            ProcessReward();
        });

        btnDouble.onClick.AddListener(() =>
        {
            ProcessDoubleGold();
        });
    }

    void Awake()
    {

    }

    public void InitInfo()
    {
        m_TxtGold.text = "0";
        m_TxtFish.text = "0";
        m_TxtTotal.text = "0";
        m_TxtFToG.text = "0";
        // Re-shown on every enable, so doubling is offered once per showing.
        btnDouble.gameObject.SetActive(true);
        if (GamePlay.Instance == null)
            return;

        int gold = GamePlay.Instance.gold;
        // The fish count is parsed from a label, so int.Parse throws if that text is not an
        // integer.
        int fishCount = int.Parse(GamePlay.Instance.m_TxtFishItems.text);
        // Integer division: 7 fish with fishChangeValue 2 give 3 gold, and the remainder is lost.
        m_GoldOfFish = fishCount / fishChangeValue;
        m_Total = gold + m_GoldOfFish;

        AnimationTextArea(gold, fishCount, m_Total, m_GoldOfFish);
    }

    void AnimationTextValue(int startValue, int endValue, Text _text, float duration)
    {
        DOTween.To(() => { return startValue; }, (x) => { _text.text = x.ToString(); }, endValue, duration).SetEase(easeStyle);
    }

    public void AnimationTextArea(int _valueGold, int _valueFish, int _valueTotal, int _valueGoldOfFish)
    {
        if (m_TxtGold == null || m_TxtFish == null || m_TxtTotal == null || m_TxtFToG == null)
            return;

        // Gold and fish count up together over 1 s; when fish finishes, a sound plays,
        // fish-to-gold counts up over 0.5 s, then the total over 0.5 s.
        AnimationTextValue(0, _valueGold, m_TxtGold, 1f);

        DOTween.To(() => { return 0; }, (x) => { m_TxtFish.text = x.ToString(); }, _valueFish, 1f).SetEase(easeStyle).OnComplete(() =>
        {
            SoundManager.Instance.SoundGold();

            DOTween.To(() => { return 0; }, (x) => { m_TxtFToG.text = x.ToString(); }, _valueGoldOfFish, 0.5f).SetEase(easeStyle).OnComplete(() =>
            {
                AnimationTextValue(0, _valueTotal, m_TxtTotal, 0.5f);
            });
        });
    }

    public void ProcessDoubleGold()
    {
        // Hidden before the video so the reward cannot be requested twice.
        btnDouble.gameObject.SetActive(false);
        Game.Instance.viewVideoX2Gold = true;
        KG_Admob.instance.ShowVideoReward();
    }

    public void DoubleGold()
    {
        int oldTotal = m_Total;
        // Changes the value ProcessReward grants, so doubling must happen before Continue to
        // count.
        m_Total *= 2;
        AnimationTextValue(oldTotal, m_Total, m_TxtTotal, 0.5f);
    }

    public void ProcessReward()
    {
        DialogueManager.Instance.DisplayDialogue(DialogueString.gameOverDlg, 0f, () =>
        {
            // Gold is granted in the dialog close callback, once its close animation has ended.
            SavedGames.instance.profile.ProcessBuy(ItemType.Gold, ItemType.Gold, 0, m_Total, string.Empty);
        });
    }

    private void OnEnable()
    {
        /* Check Language setting */
        if (UIsManager.Instance == null)
            return;

        /* Finding Text for the first time */
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }

        InitInfo();
    }
}
