/*
 * Stores the player's items as a list in which each entry carries a name and an amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    public List<ItemAvailable> inventoryItemsList;

    void Start()
    {
        inventoryItemsList = new List<ItemAvailable>();
    }

    public void AddItem(ItemAvailable item)
    {
        // Appends even when an entry with the same name already exists.
        inventoryItemsList.Add(item);
    }

    public void RemoveItem(string itemName)
    {
        for (int i = 0; i < inventoryItemsList.Count; i++)
        {
            // Only the first entry with the name changes: amount 2 becomes 1 and stays, while
            // amount 1 becomes 0 and is removed. An unknown name changes nothing.
            if (inventoryItemsList[i].name == itemName)
            {
                inventoryItemsList[i].amount--;
                if(inventoryItemsList[i].amount <= 0)
                {
                    inventoryItemsList.RemoveAt(i);
                }
                break;
            }
        }
    }
}
