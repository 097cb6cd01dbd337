/*
 * Decides whether a shop entry is already owned and switches its view to match. CheckBought picks
 * a test by item type and reads the saved profile's bag. It then calls DisplayBought or
 * HideBought, which toggle the info and bought objects and both buttons as a pair. Item types with
 * no case here, such as Skin or Gold, always end up shown as not bought.
 */
using UnityEngine;

public class ItemInfo {

	public static void DisplayBought(Item item) {
				
        item.m_Info.SetActive(false);
        item.m_Bought.SetActive(true);

        item.btnItem.interactable = false;
        item.btnBuy.interactable = false;
	}

    public static void HideBought(Item item) {

        item.m_Info.SetActive(true);
        item.m_Bought.SetActive(false);

        item.btnItem.interactable = true;
        item.btnBuy.interactable = true;
    }

    public static void CheckBought(ItemType type, Item item) {
        
        bool result = false;

        switch(type) {
            
            case ItemType.Full_Pack:
                // Full_Pack counts as owned only when all three groups are complete, and && stops
                // at the first incomplete one.
                result = CheckPack("gold_1") && CheckPack("gold_2") && CheckPack("diamond");
                break;

            case ItemType.Pack_1:
                result = CheckPack("gold_1");
                break;

            case ItemType.Pack_2:
                result = CheckPack("diamond");
                break;

            case ItemType.Items:
                result = CheckItem(item.m_Id);
                break;
            
            case ItemType.Accessories:
                result = CheckItem(item.m_Id);
                break;
        }

        if(result) {
            DisplayBought(item);
        } else {
            HideBought(item);
        }
    }

    static bool CheckItem(string id) {
        return SavedGames.Instance.profile.itemsInBag.Find(x => x == id) != null;
    }

    static bool CheckPack(string groupName) {
        
        bool result = false;

        switch(groupName) {

            case "gold_1":
                // A group counts as complete when the count returned for its index range equals
                // the number of indexes in that range.
                result = SavedGames.Instance.profile.CountItemInBag("gold", 1, 5) == 5;
                break;

            case "gold_2":
                // The range 6..18 holds 18 - 6 + 1 = 13 indexes, so the count is compared with 13.
                result = SavedGames.instance.profile.CountItemInBag("gold", 6, 18) == 13;
                break;
            
            case "diamond":
                result = SavedGames.Instance.profile.CountItemInBag("diamond", 1, 5) == 5;
                break;
        }

        return result;
    }
}
