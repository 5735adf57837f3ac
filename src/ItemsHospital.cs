/*
 * Supplies hospital chest contents read from the ItemsHospital JSON file; any type other than
 * Hospital yields null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsHospital : Items
{
    public override List<ItemAvailable> GetItemsAvailableList(ItemsType itemType)
    {
        ItemsAvailableList itemsAvailableList = this.GetItemsFromCategory("ItemsHospital");
        if (itemType == ItemsType.Hospital)
        {
            return itemsAvailableList.hospital;
        }
        return null;
    }
}
