/*
 * Supplies bedroom chest contents read from the ItemsHouse JSON file; any type other than Bedroom
 * yields null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsHouse : Items
{
    public override List<ItemAvailable> GetItemsAvailableList(ItemsType itemType)
    {
        ItemsAvailableList itemsAvailableList = this.GetItemsFromCategory("ItemsHouse");
        if (itemType == ItemsType.Bedroom)
        {
            return itemsAvailableList.bedroom;
        }

        return null;
    }
}
