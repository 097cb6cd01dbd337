/*
 * Runs the chest reward popup. ShowRewardList spins a background effect and starts a coroutine
 * that spawns random reward prefabs at the chest button half a second apart and flies each one
 * into a named slot. Once every reward is placed, the back button appears. Pressing it sends each
 * reward shrinking toward the bag button and closes the chest display, and each reward is credited
 * to the saved profile when its flight ends. Disabling the popup destroys the spawned rewards.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that flies chest rewards into slots and later sends them to the bag button, crediting
/// each as its receive type.
/// </summary>
public class Treasure : MonoBehaviour
{
    #region DECLARATION
    /// <summary>
    /// The Instance getter fills this cache lazily from the scene.
    /// </summary>
    public static Treasure m_Instance;

    public Button			backBtton;
    public Transform		child;

    public List<GameObject>	rewardPrefabsList;
    public List<Transform>	posList;

    private Transform		m_TransParent;

    /// <summary>
    /// Holds the rewards spawned by the last CreateRewardList; HideReward flies and credits them,
    /// and ClearReward destroys them.
    /// </summary>
    public List<GameObject>	m_rewardList;
    public Image			m_BgEffect;
    private Tweener		m_BgTween;

    public ConvertLanguage[] m_Texts; //--> laguages

    public float		durationMove = 0.5f;
    public float		durationScale = 0.5f;

    public Ease		easeStyleScale = Ease.Linear;
    public Ease		easeStyleRotate = Ease.Linear;
    public Ease		easeStyleMove = Ease.Linear;

    #endregion

    #region BASE FUNCTION
    public static Treasure Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<Treasure>();
            }
            return m_Instance;
        }
    }

    void Start () 
	{
		// The rewards are sent off first, and each is credited when it arrives; only then does the
		// chest display close and the menu buttons come back.
		backBtton.onClick.AddListener(()=>
		{
			HideReward ();

			ChestTimer.Instance.DisplayTreasureClose ();

			if (MainMenu.Instance)
				MainMenu.Instance.EnableAllButton ();
		});
	}
	#endregion

	public void ShowRewardList()
	{
		Debug.Log ("show reward");
		BGEffectAnim ();
		StartCoroutine (CreateRewardList ());
	}

	public IEnumerator CreateRewardList()
	{
		Transform treasurePos = ChestTimer.Instance.chestButton.transform;
		m_rewardList = new List<GameObject>();

		int rewardCount = UnityEngine.Random.Range (1, 4);
        rewardCount = 3;

		for (int i = 0; i < rewardCount; i++) 
		{
			SoundManager.Instance.SoundGiftFly ();

			GameObject reward = rewardPrefabsList [UnityEngine.Random.Range(0, rewardPrefabsList.Count)];

			// The slot is found by name from the reward count and a 1-based index. With the count
			// of 3 set above, the rewards go to pos_3item_1, pos_3item_2 and pos_3item_3. A name
			// that is missing leaves m_TransParent null, and the move in DisplayReward then fails.
			if (rewardCount == 1)
				m_TransParent = posList.Find(x => x.name == "pos_1item");
			else if (rewardCount == 2)
				m_TransParent = posList.Find(x => x.name == "pos_2item_" + (i + 1));
			else if (rewardCount == 3)
				m_TransParent = posList.Find(x => x.name == "pos_3item_" + (i + 1));

			// The gift is spawned under the chest button and then reparented while keeping its
			// world position, so it starts over the chest before DisplayReward moves it.
			GameObject gift = Instantiate (reward, treasurePos);
			gift.transform.SetParent (m_TransParent);

			DisplayReward (gift, m_TransParent, 1f);

			m_rewardList.Add (gift);

			yield return new WaitForSeconds (0.5f);
		}
		// The back button is shown only after every gift exists, so HideReward never works on a
		// list that is still being filled.
		backBtton.gameObject.SetActive (true);
	}

	public void BGEffectAnim()
	{
		// The endless spin of an earlier opening is killed, so only one turns the effect.
		if (m_BgTween != null)
			m_BgTween.Kill ();
		// Adds 360 degrees every 5 s and loops without end, a steady 72 degrees per second.
		m_BgTween = m_BgEffect.transform.DORotate (new Vector3 (0f, 0f, 360f), 5f, RotateMode.LocalAxisAdd).SetLoops (-1, LoopType.Incremental).SetEase (Ease.Linear);
	}

	/// <summary>
	/// delta is the target scale and also selects the mode. A value of 1 means arrival into a slot,
	/// with a spin. Any other value (HideReward passes 0) means leaving for the bag, and the reward
	/// is credited when the tween completes.
	/// </summary>
	public void DisplayReward(GameObject objReward, Transform endPos, float delta)
	{
		ItemTreasure itemReward = objReward.GetComponent<ItemTreasure> ();

		if (delta == 1f) {
			objReward.transform.DORotate (new Vector3 (0f, 0f, 360f), 1f, RotateMode.FastBeyond360).SetEase(easeStyleRotate);
			itemReward.m_txtQuantity.gameObject.SetActive (false);
		} else {
			itemReward.m_txtQuantity.gameObject.SetActive (false);
		}

		// The quantity label is hidden while the scale tween runs and shown again when it
		// completes, in both modes.
		objReward.transform.DOScale (delta, durationScale).SetEase(easeStyleScale).OnStart (()=>
		{
			if(delta == 1f)
				SoundManager.Instance.SoundGiftStop ();
		}).OnComplete (() => 
		{
			if (delta == 1f) {
				itemReward.m_txtQuantity.gameObject.SetActive (true);
			}
			else {
				itemReward.m_txtQuantity.gameObject.SetActive (true);
				DialogueManager.Instance.DisplayDialogue (child, 0f);
				ReceiveTreasure (objReward, itemReward);
			}
		});

		objReward.transform.DOMove (endPos.position, durationMove, false).SetEase(easeStyleMove);
	}

	public void ReceiveTreasure(GameObject objReward, ItemTreasure itemReward)
	{
		// The amount is read back from the label, so the label must hold a plain integer: "25"
		// credits 25, and any other text makes int.Parse throw.
		var amount = int.Parse (itemReward.m_txtQuantity.text);
		SavedGames.Instance.profile.ProcessBuy (ItemType.Gold, itemReward.receiveType, 0, amount, string.Empty);
	}

	public void HideReward()
	{
		// Hidden at once, so a second click cannot credit the rewards again before they have flown.
		backBtton.gameObject.SetActive (false);
		Transform bagButton = MainMenu.Instance.btnBag.transform;
		foreach (GameObject item in m_rewardList) 
		{
			// Each reward shrinks to scale 0 as it moves to the bag; its credit comes from the
			// completion callback in DisplayReward.
			DisplayReward (item, bagButton, 0);
		}
	}

	public void ClearReward()
	{
		foreach (GameObject item in m_rewardList) 
		{
			Destroy (item);
		}

		m_rewardList.Clear ();
	}

	private void OnDisable()
	{
		ClearReward ();
	}

	#region LANGUAGES
    public void CheckAndUpdateLanguage()
    {
        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
    }

    private void OnEnable()
    {
        if (UIsManager.Instance == null) return;

        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }

		// Hiding the button here means it reappears only when CreateRewardList finishes; an early
		// return above skips this.
		backBtton.gameObject.SetActive (false);
    }
    #endregion
}
