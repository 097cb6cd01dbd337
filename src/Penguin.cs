/*
 * Dresses the penguin from the saved profile and tilts its body. Start activates the penguin
 * object at the profile's gender index, then gives each head-item and scarf renderer the sprite
 * whose name matches the saved ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class Penguin : MonoBehaviour
{
    public Transform[] control_body;
    public GameObject[] penguins;
    public List<Sprite> sprHeadItems;
    public List<Sprite> sprScarfs;

    public SpriteRenderer[] sprHeadItem;
    public SpriteRenderer[] sprScarf;
    private int gender;

    void Start()
    {
        UpdateSkin();
        UpdateHeadItem();
        UpdateScarf();
    }

    void UpdateSkin ()
    {
        gender =  SavedGames.Instance.profile.gender;
        penguins[gender].SetActive(true);
    }
    void UpdateHeadItem()
    {
       foreach(var spriteRenderer in sprHeadItem)
        {
            // Find returns null when no sprite name matches, which leaves the renderer without a
            // sprite.
            spriteRenderer.sprite =  sprHeadItems.Find(x => x.name == SavedGames.Instance.profile.headItemID);
        }
    }

    void UpdateScarf()
    {
        foreach (var spriteRenderer in sprScarf)
        {
            spriteRenderer.sprite = sprScarfs.Find(x => x.name == SavedGames.Instance.profile.scarfID);
        }
    }

    public void Rotation(float speedTurn, float direction)
    {
        // This uses the gender index from Start. With speedTurn 5 and direction 45, the body tilts
        // 5*45/10 = 22.5 degrees about z.
        control_body[gender].localEulerAngles = new Vector3(0, 0, speedTurn * direction/10);
    }
}
