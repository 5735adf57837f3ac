/*
 * Maps the six market item types to their lists in the ItemsMarket JSON file. Bedroom and Hospital
 * fall through to null, so Items.Start adds nothing to the chest.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsMarket : Items
{
    public override List<ItemAvailable> GetItemsAvailableList(ItemsType itemType)
    {
        // The file is read and parsed again on every call, before the type is checked.
        ItemsAvailableList itemsAvailableList = this.GetItemsFromCategory("ItemsMarket");
        if (itemType == ItemsType.Alcohol)
        {
            return itemsAvailableList.alcohol;
        }
        else if (itemType == ItemsType.Cereal)
        {
            return itemsAvailableList.cereal;
        }
        else if (itemType == ItemsType.Canned)
        {
            return itemsAvailableList.canned;
        }
        else if (itemType == ItemsType.Soda)
        {
            return itemsAvailableList.soda;
        }
        else if (itemType == ItemsType.Dessert)
        {
            return itemsAvailableList.dessert;
        }
        else if (itemType == ItemsType.Cash)
        {
            return itemsAvailableList.cash;
        }

        return null;
    }
}
