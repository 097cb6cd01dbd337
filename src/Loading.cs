/*
 * Shows a sprite picked at random from the array when the object awakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image image;
    public Sprite[] sprites;
    void Awake()
    {
        image.sprite = sprites[Random.Range(0, sprites.Length)];
    }
}
