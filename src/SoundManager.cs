/*
 * Plays all game audio from one object that survives scene loads. The first instance whose Start
 * runs keeps itself, and later copies destroy themselves. Short effects share one source, while
 * background and in-game music use their own sources and fade with DOTween. Overall volume comes
 * from the saved profile.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SoundManager : MonoBehaviour {

    public static SoundManager m_Instance;
    public static SoundManager Instance {
        get {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<SoundManager>();
            }
            return m_Instance;
        }
    }
    public AudioClip[] getFish;
    public AudioClip buttonClick;
    public AudioClip buttonBack;
    public AudioClip tapToContinue;
    public AudioClip surfSelect;
    public AudioClip genderSelect;
    public AudioClip buttonBuy;
    public AudioClip penguineExplosion;
    public AudioClip penguineRevival;
    public AudioClip openChest;
    public AudioClip goldSound;
    public AudioClip dead;
    public AudioClip giftFlying;
    public AudioClip giftStop;
    public AudioSource source, bgMusic, musicIngame;
    void Start()
    {
        // Accepting m_Instance == this keeps an object that the Instance getter already cached, so
        // it is not destroyed.
        if (m_Instance == null || m_Instance == this)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
        } else
        {
            Destroy(gameObject);
        }
    }
    public void PlayAudio(AudioClip clip)
    {
        // PlayOneShot lets several effects overlap on the same source without cutting each other
        // off.
        source.PlayOneShot(clip);
    }
    public void UpdateSound()
    {
        // AudioListener.volume scales every source at once and expects a value from 0 to 1.
        AudioListener.volume = SavedGames.Instance.profile.sound; 
    }

    public void SoundClickButton()
    {
        PlayAudio(buttonClick);
    }
    public void SoundButtonBack()
    {
        PlayAudio(buttonBack);
    }
    public void SoundTapToContinue()
    {
        PlayAudio(tapToContinue);
    }
    public void SoundSurfSelect()
    {
        PlayAudio(surfSelect);
    }
    public void SoundGenderSelect()
    {
        PlayAudio(genderSelect);
    }
    public void SoundBGMusic()
    {
        bgMusic.Play();
        // Volume is set to zero right after Play, then faded to 1 over one second for a fade-in.
        bgMusic.volume = 0;
        bgMusic.DOFade(1,1);
    }
    public void SoundInGame()
    {
        StartCoroutine(ChangeBGMusicToInGame());
    }
    public IEnumerator ChangeBGMusicToInGame()
    {
        bgMusic.DOFade(0, 1).OnComplete(() =>
        {
            bgMusic.Stop();
        });
        // The one-second wait matches the fade-out, so in-game music starts only once the menu
        // music has faded.
        yield return new WaitForSeconds(1);
        musicIngame.Play();
        musicIngame.volume = 0;
        musicIngame.DOFade(1, 1);
    }

    public void SoundButtonBuy()
    {
        PlayAudio(buttonBuy);
    }
    public void StopBGMusicInGame()
    {
        // The source is stopped only after its one-second fade-out completes.
        musicIngame.DOFade(0, 1).OnComplete(() =>
        {
            musicIngame.Stop();
        });
    }
    public void SoundPenguineExplosion()
    {
        PlayAudio(penguineExplosion);
    }
    public void SoundPenguineRevival()
    {
        PlayAudio(penguineRevival);

    }
    public void SoundGold()
    {
        PlayAudio(goldSound);
    }
    public void SoundDiamond()
    {
        // Uses the same clip as SoundGold.
        PlayAudio(goldSound);
    }
    public void SoundDead()
    {
        PlayAudio(dead);
    }
    public void SoundOpenChest()
    {
        PlayAudio(openChest);
    }
    public void SoundGiftFly()
    {
        PlayAudio(giftFlying);
    }
    public void SoundGiftStop()
    {
        PlayAudio(giftStop);
    }
    public void GetFish()
    {
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to
        // Length-1 can be picked; an empty array throws.
        PlayAudio(getFish[Random.Range(0,getFish.Length)]);
    }
}
