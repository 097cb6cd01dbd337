/*
 * Moves this object toward endPos over a duration scaled from smoothing, and holds it still while
 * game speed is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class MulticastDelegates : MonoBehaviour
{
    public Renderer objectRendere;
    public float smoothing;
    public Vector3 endPos;
    public Vector3 startPos;
    public delegate void MyDelegate();

    public void ChangePosition()
    {
        StartCoroutine(Movement(smoothing * 200));
    }

    IEnumerator Movement(float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            if (Game.Instance.GetSpeed() != 0)
            {
                i += Time.deltaTime * rate;
                // Lerps from the current position, so motion eases out; smoothing 0.05 gives time
                // 10 and rate 0.1 per second.
                transform.position = Vector3.Lerp(transform.position, endPos, i);
            }
            yield return null;
        }
    }
}
