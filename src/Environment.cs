/*
 * Dresses the scene's penguin from the saved profile. It activates the penguin object chosen by
 * gender and sets the surf, head item and scarf sprites by matching sprite names to the IDs stored
 * in the profile. All four steps run on Awake and can be rerun together through UpdatePenguin
 * after the profile changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Environment : MonoBehaviour {
    public static Environment m_Instance;

    public static Environment Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<Environment>();
            }

            return m_Instance;
        }
    }
    public GameObject[] penguins;
    public List<Sprite> sprSurfs;
    public SpriteRenderer m_surf;
    public List<Sprite> sprHeadItems;
    public List<Sprite> sprScarfs;
    public SpriteRenderer[] sprHeadItem;
    public SpriteRenderer[] sprScarf;

    int gender;
    private void Awake()
    {
        UpdatePenguin();
    }

    public void UpdatePenguin()
    {
        UpdateSkin();
        UpdateSurf();
        UpdateHeadItem();
        UpdateScarf();
    }

    public void UpdateSurf()
    {
        // Find yields null when no sprite has that name, which leaves the renderer with no sprite.
        m_surf.sprite= sprSurfs.Find(x => x.name == SavedGames.instance.profile.surfID);
    }

    public void UpdateSkin()
    {
        gender= SavedGames.instance.profile.gender;
        for (int i = 0; i < penguins.Length; i++)
        {
            // gender serves as an index: for example, 1 shows penguins[1] and hides every other
            // entry.
            if(i== gender)
            {
                penguins[i].SetActive(true);
            } else
            {
                penguins[i].SetActive(false);
            }    
        }    
    }
    
    public void UpdateHeadItem()
    {
        foreach (SpriteRenderer spr in sprHeadItem)
        {
            spr.sprite=sprHeadItems.Find(x => x.name == SavedGames.Instance.profile.headItemID);
        }    
    }

    public void UpdateScarf()
    {
        foreach (SpriteRenderer spr in sprScarf)
        {
            spr.sprite=sprScarfs.Find(x => x.name == SavedGames.Instance.profile.scarfID);
        }    
    }
}
