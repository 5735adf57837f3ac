/*
 * Shows the inventory as a pool of rows that is built once and refreshed every frame from
 * PlayerInventory.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMenuInventory : MonoBehaviour
{
    public PlayerInventory playerInventory;
    private Transform inventoryItemsParent;
    private Transform inventoryItem;

    void Start()
    {
        // Expects the rows under the first child of the first child, with a template row first.
        inventoryItemsParent = transform.GetChild(0).GetChild(0);
        inventoryItem = inventoryItemsParent.GetChild(0);
        inventoryItem.gameObject.SetActive(false);
        // The template plus 60 clones gives 61 rows, the most items this list can show.
        for (int i=0; i < 60; i++)
        {
            GameObject newItem = Instantiate(inventoryItem.gameObject);
            newItem.transform.SetParent(inventoryItemsParent);
        }
    }

    void Update()
    {
        // Row i shows item i: child 0 the name, child 1 the image loaded from Resources, child 2
        // the amount. With 3 items, rows 0 to 2 show and the rest are hidden.
        for (int i = 0; i < playerInventory.inventoryItemsList.Count; i++)
        {
            inventoryItemsParent.GetChild(i).GetChild(1).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(playerInventory.inventoryItemsList[i].image);
            inventoryItemsParent.GetChild(i).GetChild(0).gameObject.GetComponent<Text>().text = playerInventory.inventoryItemsList[i].name;
            inventoryItemsParent.GetChild(i).GetChild(2).gameObject.GetComponent<Text>().text = System.Convert.ToString(playerInventory.inventoryItemsList[i].amount);
            inventoryItemsParent.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = playerInventory.inventoryItemsList.Count; i < inventoryItemsParent.childCount; i++)
        {
            inventoryItemsParent.GetChild(i).gameObject.SetActive(false);
        }
    }
}
