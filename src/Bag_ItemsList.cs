/*
 * Builds the bag's scrollable item list from the saved profile each time the object is enabled. At
 * Start it applies the profile's equipped surf, head item and scarf to the user info by matching
 * sprite names against the saved ids. Each id in the profile's bag becomes one instantiated row,
 * named after the id, and that row receives its icon and at most one equip sprite through
 * SendMessage. ClearList destroys every row and empties itemsInBag so the next enable rebuilds the
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bag_ItemsList : MonoBehaviour
{
    public Transform m_contents;
    public List<GameObject> itemsInBag;
    public Scrollbar m_Scrollbar;
    public GameObject itemInBagPre;
    public List<Sprite> icons;
    public List<Sprite> imgSurfs;
    public List<Sprite> imgHeadItems;
    public List<Sprite> imgScarfs;

    private void Start()
    {
        itemsInBag = new List<GameObject>();
        // Find returns null when no sprite's name equals the saved id, and that null is what
        // reaches the user info.
        Bag.Instance.userInfo.UpdateSurf(imgSurfs.Find(x=>x.name == SavedGames.Instance.profile.surfID));
        Bag.Instance.userInfo.UpdateHeadItem(imgHeadItems.Find(x=>x.name == SavedGames.Instance.profile.headItemID));
        Bag.Instance.userInfo.UpdateScarf(imgScarfs.Find(x=>x.name == SavedGames.Instance.profile.scarfID));
    }

    private IEnumerator CreateItemsInBag()
    {
        yield return new WaitUntil(() => SavedGames.Instance == true);
        m_Scrollbar.value = 1;
        var items = SavedGames.Instance.profile.itemsInBag;
        foreach (var id in items)
        {
            // An id that already names a row is skipped, so re-enabling without ClearList, or a
            // profile that lists the same id twice, adds no second row.
            if (itemsInBag.Find(x => x.name == id) == null || itemsInBag.Count == 0)
            {
                var icon = icons.Find(x => x.name == id);
                var imgSurf = imgSurfs.Find(x => x.name == id);
                var imgHeadItem = imgHeadItems.Find(x => x.name == id);
                var imgScarf = imgScarfs.Find(x => x.name == id);
                // An id with no matching icon gets no row at all, even if an equip sprite matches
                // it.
                if (icon != null)
                {
                    GameObject itemBag = Instantiate(itemInBagPre, m_contents);
                    itemBag.name = id;
                    // Uses SendMessage with DontRequireReceiver, so a prefab without these methods
                    // is left unset instead of logging an error.
                    itemBag.SendMessage("SetIcon", icon, SendMessageOptions.DontRequireReceiver);
                    // Only the first match in the order surf, head item, scarf is sent, so a name
                    // found in several lists is treated as a surf.
                    if (imgSurf != null)
                    {
                        itemBag.SendMessage("Setsurfs", imgSurf, SendMessageOptions.DontRequireReceiver);
                    }
                    else if (imgHeadItem != null)
                    {
                        itemBag.SendMessage("Setheaditems", imgHeadItem, SendMessageOptions.DontRequireReceiver);
                    }
                    else if (imgScarf != null)
                    {
                        itemBag.SendMessage("Setscarfs", imgScarf, SendMessageOptions.DontRequireReceiver);
                    }
                    itemsInBag.Add(itemBag);
                }
            }
        }
    }

    private void OnEnable()
    {
        StartCoroutine(CreateItemsInBag());
    }

    public void ClearList()
    {
        foreach (Transform child in m_contents)
        {
            Destroy(child.gameObject);
        }
        itemsInBag.Clear();
    }
}
