/*
 * Plays the splash sequence. The black icon fades and scales in over duration, then after a
 * further wait of duration the white icon fades in over duration and the UI moves to the main
 * menu, so a duration of 1 takes about 3 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class SplashScreen : MonoBehaviour {

    public Image icon_Black;
    public Image icon_White;

    public float duration;
    
    public void StopAnimation() {

        gameObject.SetActive(false);
    }

    void Start () {

        AnimationIcon();
    }


    public void AnimationIcon() {

        icon_Black.DOFade(1.0f,duration).SetEase(Ease.Linear);
        icon_Black.transform.DOScale(1.0f,duration).SetEase(Ease.Linear).OnComplete(()=> {

            StartCoroutine(FadeInWhiteIcon());

        });
    }


    IEnumerator FadeInWhiteIcon() {

        yield return new WaitForSeconds(duration);

        icon_White.DOFade(1.0f,duration).SetEase(Ease.Linear).OnComplete(()=> {

            UIsManager.Instance.SplashToMain();

        });
    }
}
