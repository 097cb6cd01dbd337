/*
 * Holds the item type and quantity label for a treasure reward, with a static instance found in
 * the scene on first access.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTreasure : MonoBehaviour {
    public static ItemTreasure instance;

    public ItemType receiveType;
    public Text m_txtQuantity;
    public static ItemTreasure Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ItemTreasure>();
            }

            return instance;
        }
    }
}
