/*
 * Continue dialog with a countdown. Each enable starts a tween from m_SecondCountDown to 0 over
 * that many seconds that writes the number into m_TxtCountDown and calls Game.GameOver when done.
 * Pressing continue kills the tween first, then sets Game.viewVideoRevival and asks KG_Admob for a
 * rewarded video.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DialogContinuePlay : MonoBehaviour
{
    public static DialogContinuePlay m_Instance;
    public Button btnContinue;
    public Text m_TxtCountDown;
    public Transform child;

    public int m_SecondCountDown = 5;
    public Ease easeStyle = Ease.Linear;

    Tweener tweenCountDown;

    public ConvertLanguage[] m_Texts;

    public static DialogContinuePlay Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<DialogContinuePlay>();
            }
            return m_Instance;
        }
    }

	void Start()
    {
        btnContinue.onClick.AddListener(() =>
        {
            ContinuePlaying();
        });
    }

    public void ContinuePlaying()
    {
        /* Stop count down before video ads */
        DisableTweener();
        Game.Instance.viewVideoRevival = true;
        KG_Admob.Instance.ShowVideoReward();
    }

    public void CountDownAnimation(int startCount)
    {
        // Example: startCount 5 tweens 5 down to 0 over 5 seconds, so the label steps 5, 4, 3, 2,
        // 1, 0 before OnComplete.
        tweenCountDown = DOTween.To(() => { return startCount; }, (x) => { m_TxtCountDown.text = x.ToString(); }, 0, startCount).SetEase(easeStyle).OnComplete(() =>
        {
            /* Game over when the count down runs out. */
            Game.Instance.GameOver();
        });
    }

    void DisableTweener()
    {
        /* Check for any instance of tween. */
        if (tweenCountDown.IsActive() && tweenCountDown.IsPlaying())
        {
            /* Kill it */
            tweenCountDown.Kill(false);
        }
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

        CountDownAnimation(m_SecondCountDown);
    }
}
