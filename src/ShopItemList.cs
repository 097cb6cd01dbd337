using UnityEngine;

/// <summary>
/// The shop's scrolling list; m_content is the parent of the shop's Items.
/// </summary>
public class ShopItemList : MonoBehaviour
{
    public Transform m_content;
}
