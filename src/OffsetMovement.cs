/*
 * Scrolls a material's texture offset upward at a pace taken from the shared game speed, and can
 * glide this object toward endPos in a coroutine. OffsetMove repeats itself: each cycle calls
 * myDelegate, tweens the offset to up, then resets it.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class OffsetMovement : MonoBehaviour
{
    public Material mat;

    public Vector2 offset = Vector2.zero;

    private Tweener offsetTween;

    private Vector2 direction;

    private OffsetMovement.MyDelegate myDelegate;

    public Renderer objectRendere;

    public float smoothing;

    public Vector3 endPos;

    public int[] offsets = new int[2];

    public delegate void MyDelegate();

    private void Start()
    {
        mat.mainTextureOffset = Vector2.zero;
        direction = Vector2.up;
    }

    private void OffsetMove()
    {
        myDelegate();
        offsetTween = mat.DOOffset(Vector2.up, GetSpeed()).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            mat.mainTextureOffset = Vector2.zero;
            OffsetMove();
        });
    }

    public void ChangeEffectMovement()
    {
        // The x component is a random entry of offsets, and y stays 1.
        direction = new Vector2(offsets[UnityEngine.Random.Range(0, offsets.Length)], 1f);
    }

    private void FixedUpdate()
    {
        if(GetSpeed() == 0f)
        {
            return;
        }
        // Adds one unit of offset every GetSpeed() seconds, so a speed of 2 adds half the step
        // time.
        this.mat.mainTextureOffset += new Vector2(0f, (Time.deltaTime / GetSpeed()));
    }

    private float GetSpeed()
    {
        return Game.Instance.GetSpeed();
    }

    public void ChangeOffset()
    {
        StartCoroutine(Movement(smoothing * 1000f));
    }

    private IEnumerator Movement(float time)
    {
        float i = 0;
        // A smoothing of 0.005 gives a rate of 0.2, so i reaches 1 after about 5 seconds and the
        // object lands exactly on endPos.
        float rate = 1 / time;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(transform.position, this.endPos, i);
            yield return null;
        }
    }
}
