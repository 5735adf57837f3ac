using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Field names must match the JSON keys for JsonUtility to fill them. A missing key leaves that
/// list null.
/// </summary>
[System.Serializable]
public class ItemsAvailableList
{
    public List<ItemAvailable> alcohol;
    public List<ItemAvailable> cereal;
    public List<ItemAvailable> canned;
    public List<ItemAvailable> soda;
    public List<ItemAvailable> dessert;
    public List<ItemAvailable> cash;
    public List<ItemAvailable> bedroom;
    public List<ItemAvailable> hospital;
}

[System.Serializable]
public class ItemAvailable
{
    public int amount;
    public string name;     //Not final, at the moment having a name to distinguish them is easier
    public string image;

    public ItemAvailable(int amount, string name, string image)
    {
        this.amount = amount;
        this.name = name;
        this.image = image;
    }
}

/// <summary>
/// Base for a chest's contents. Subclasses choose which JSON file and which list a type draws from.
/// </summary>
public abstract class Items : MonoBehaviour
{
    public enum ItemsType
    {
        Alcohol,
        Cereal,
        Canned,
        Soda,
        Dessert,
        Cash,
        Bedroom,
        Hospital
    }
    public List<ItemAvailable> itemsInChest;

    public ItemsType itemsType;
    public int numberOfItems;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Range excludes the max, so a chest gets 1 to 4 items.
        numberOfItems = UnityEngine.Random.Range(1, 5);     //5 not included
        List<ItemAvailable> itemsAvailableList = this.GetItemsAvailableList(itemsType);
        if (itemsInChest != null && itemsAvailableList != null)
        {
            for (int i = 0; i < numberOfItems; i++)
            {
                // Draws with replacement, so the same entry can appear more than once, as the same
                // object.
                itemsInChest.Add(itemsAvailableList[UnityEngine.Random.Range(0, itemsAvailableList.Count)]);
            }
        }
    }

    /// <summary>
    /// Reads and parses the whole file on every call. A missing file throws.
    /// </summary>
    public ItemsAvailableList GetItemsFromCategory(string itemsCategory)
    {
        // Inspired from:
        // https://answers.unity.com/questions/1267425/default-streaming-asset-folder.html

        //We don't use persistentdatapath because it wont allow us to automatically edit the file easily
        //The persistent data path is specific to each operating system
        string data = File.ReadAllText(Application.dataPath + "/StreamingAssets/" + itemsCategory + ".json");
        ItemsAvailableList itemsAvailableList = JsonUtility.FromJson<ItemsAvailableList>(data);
        return itemsAvailableList;
    }

    /// <summary>
    /// Returns the list for itemType, or null when this source does not offer that type.
    /// </summary>
    public abstract List<ItemAvailable> GetItemsAvailableList(ItemsType itemType);
}
