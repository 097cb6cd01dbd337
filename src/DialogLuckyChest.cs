/*
 * Runs a dialog in which the player picks one chest and gets a reward. Each time it is enabled, it
 * resets every chest to closed and clickable and starts a spinning background effect. Clicking a
 * chest swaps it for its opened object, locks all chests and spawns a random reward, which grows,
 * spins and moves to the matching slot. The back button then sends the reward to the menu's bag
 * button, where its quantity text is credited. m_ListBtnChest and m_ListObjChestOpen are paired by
 * index, so their order must match.
 */
#pragma warning disable 0162
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
public class DialogLuckyChest : MonoBehaviour {
	public static DialogLuckyChest				m_Instance;
	public Button								backBtton;
	public GameObject							txtPick;
	public Transform							child;
	public List<GameObject>						rewardPrefabsList;
	public Image								m_BgEffect;
	public List<GameObject>						m_ListObjChestOpen;
	public List<Button>							m_ListBtnChest;
	public List<Transform>						posList;
	private GameObject							m_ObjReward;
	private Tweener								m_BgTween;
	public ConvertLanguage[]					m_Texts;
	
	//var
	public float								durationMove						= 0.5f;
    public float								durationScale						= 0.5f;
	public Ease									easeStyleScale						= Ease.Linear;
    public Ease									easeStyleRotate						= Ease.Linear;
    public Ease									easeStyleMove						= Ease.Linear;
	
    #region init
	/// <summary>
	/// Looks up the first DialogLuckyChest in the scene on first use and caches it in m_Instance.
	/// </summary>
	public static DialogLuckyChest Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<DialogLuckyChest>();
			}
			return m_Instance;
		}
	}
    void Start() {
        backBtton.onClick.AddListener(() => {
			HideReward();
            if(MainMenu.Instance)
				MainMenu.Instance.EnableAllButton();
        });
        // Each listener captures its own loop variable, so every click passes the button that was
        // actually pressed.
        foreach (var btn in m_ListBtnChest)
        {
            btn.onClick.AddListener(() => {
                ChestClick(btn);
            });
        }
    }
    public void ChestClick(Button btnChest) {
        // Slots are matched by name: a chest named "Chest1" lands on the transform named
        // "pos_Chest1".
        var endPos	= posList.Find(x => x.name == "pos_"+btnChest.name);
        DisplayChest(btnChest);
        CreateReward(btnChest.transform, endPos);
    }
	
    #endregion
	
    #region logic
    public void DisplayChest(Button targetButton) {
		// Chests are matched by name, not by reference. Every chest, including the picked one,
		// becomes non-interactable, so only one pick is allowed per opening.
		for(int i=0;i<m_ListBtnChest.Count;i++) {
            if (m_ListBtnChest[i].name == targetButton.name) {
                m_ListBtnChest[i].gameObject.SetActive(false);
                m_ListObjChestOpen[i].SetActive(true);
            }
            m_ListBtnChest[i].interactable	= false;
		}
    }
    public void InitChest() {
        backBtton.gameObject.SetActive(false);
        txtPick.SetActive(true);
		BGEffectAnim();
		for(int i=0;i<m_ListBtnChest.Count;i++) {
			m_ListBtnChest[i].gameObject.SetActive(true);
			m_ListObjChestOpen[i].SetActive(false);
			m_ListBtnChest[i].interactable	= true;
		}
    }
    public void CreateReward(Transform chestTrans, Transform endPos) {
		SoundManager.Instance.SoundGiftFly();
        GameObject prefab = rewardPrefabsList[UnityEngine.Random.Range(0, rewardPrefabsList.Count)];
        // The reward is created under the chest so it starts at the chest's position. SetParent
        // keeps its world position, so DOMove then flies it from the chest to the slot.
        GameObject reward = Instantiate(prefab, chestTrans);
       
		reward.transform.SetParent(endPos);
		// This is the single reward that HideReward later sends to the bag and ClearReward
		// destroys.
		m_ObjReward	= reward;
		DisplayReward(reward, endPos, 1);
        backBtton.gameObject.SetActive(true);
        txtPick.SetActive(false);
    }

    // bg effect
    public void BGEffectAnim() {
        // The endless spin of an earlier opening is killed, so only one turns the effect.
        if (m_BgTween != null)
            m_BgTween.Kill();
        // Adds 360 degrees every 5 seconds and loops forever, so the effect turns once per 5
        // seconds at a steady speed.
        m_BgTween = m_BgEffect.transform.DORotate(new Vector3(0, 0, 360), 5f, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
    }

    // reward effect
    public void DisplayReward(GameObject objReward, Transform endPos, float delta) {
		var itemReward	= objReward.GetComponent<ItemTreasure>();
		// delta is both the target scale and a mode flag: 1 reveals the reward at its chest slot,
		// 0 shrinks it into the bag and credits it. Only 1 and 0 are ever passed, so the exact
		// float comparison holds.
		if(delta == 1) {
			objReward.transform.DORotate(new Vector3(0,0,360), 1, RotateMode.FastBeyond360).SetEase(easeStyleRotate);
			itemReward.m_txtQuantity.gameObject.SetActive(false);
		} else {
			itemReward.m_txtQuantity.gameObject.SetActive(false);
		}
		
        // The reward scales from its prefab size toward delta. The completion step runs only after
        // the scale tween ends, so crediting waits until the reward has shrunk into the bag.
        objReward.transform.DOScale(delta,durationScale).SetEase(easeStyleScale).OnComplete(() => {
			if(delta == 1) {
				itemReward.m_txtQuantity.gameObject.SetActive(true);
				SoundManager.Instance.SoundGiftStop();
			} else {
				itemReward.m_txtQuantity.gameObject.SetActive(true);
				DialogueManager.Instance.DisplayDialogue(child, 0);
				ReceiveTreasure(objReward, itemReward);
			}
        });
        // The move runs alongside the scale, and with the default durations of 0.5 s each, both
        // tweens finish together.
        objReward.transform.DOMove(endPos.position, durationMove, false).SetEase(easeStyleMove);
    }
	
	public void ReceiveTreasure(GameObject objReward, ItemTreasure itemReward) {
		// The quantity text must be a plain integer, which is credited as the reward's receive
		// type only after the scale-down finishes.
		var amount		= Int32.Parse(itemReward.m_txtQuantity.text);
		SavedGames.Instance.profile.ProcessBuy(ItemType.Gold, itemReward.receiveType, 0, amount, string.Empty);
	}
	public void HideReward() {
		// Hidden at once, so a second click cannot credit the reward again before it has flown.
		backBtton.gameObject.SetActive(false);
		DisplayReward(m_ObjReward, MainMenu.Instance.btnBag.transform, 0);
	}
	public void ClearReward() {
		Destroy(m_ObjReward);
		m_ObjReward	= null;
	}
	/// <summary>
	/// Leaving the dialog removes any reward still on screen, so the next opening starts with none.
	/// </summary>
	void OnDisable() {
		ClearReward();
	}

    #endregion
	public void	CheckAndUpdateLanguage() {
		UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
	}
	void OnEnable() {
		// Without a UIsManager, the dialog returns before InitChest, so the chests keep their
		// previous state.
		if(UIsManager.Instance==null)
		{
			return;
		}
		// The texts are gathered from the children only when none were assigned, so the scan runs
		// once.
		if(m_Texts==null || m_Texts.Length==0)
			m_Texts		= GetComponentsInChildren<ConvertLanguage>();
		InitChest();
	}
}
