/*
 * One bag row: SetIcon and the Set methods are reached through SendMessage when the row is
 * created. A click equips whichever sprite was set, checked in the order surf, head item, scarf,
 * through the user info, then plays the select sound. A row with none set only plays the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurfItems : MonoBehaviour
{
    public Button btnItem;
    public Image icon;
    public Sprite imgSurf;
    public Sprite imgHeadItem;
    public Sprite imgScarf;

    private void Start()
    {
        btnItem.onClick.AddListener(() =>
        {
            if (imgSurf != null)
            {
                UpdateSurf();
            }
            else if (imgHeadItem != null)
            {
                UpdateHeadItem();
            }else if (imgScarf != null)
            {
                UpdateScarf();
            }
            SoundManager.Instance.SoundSurfSelect();
        });
    }
    public void Setsurfs(Sprite sprS)
    {
        imgSurf = sprS;
    }

    public void Setheaditems(Sprite sprS)
    {
        imgHeadItem = sprS;
    }

    public void Setscarfs(Sprite sprS)
    {
        Debug.Log("Set scarf");
        imgScarf = sprS;
    }
    public void SetIcon(Sprite spr)
    {
        icon.sprite = spr;
    }

    public void UpdateSurf()
    {
        Bag.Instance.userInfo.UpdateSurf(imgSurf);
    }

    public void UpdateHeadItem()
    {
        Bag.Instance.userInfo.UpdateHeadItem(imgHeadItem);
    }

    public void UpdateScarf()
    {
        Bag.Instance.userInfo.UpdateScarf(imgScarf);
    }
}
