/*
 * Plain data record for an inventory entry: its category, count, display name and a sprite given
 * as a string.
 */
using UnityEngine;

public class InventoryItem
{
    public Items.ItemsType itemType;
    public int amount;
    public string name;
    public string sprite;

    public InventoryItem(Items.ItemsType itemType, int amount, string name, string sprite)
    {
        this.itemType = itemType;
        this.amount = amount;
        this.name = name;
        this.sprite = sprite;
    }
}
