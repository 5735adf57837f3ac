using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens a chest's item menu on E, pauses time while it is open, and moves every item into the
/// inventory on T.
/// </summary>
public class ChestController : MonoBehaviour
{
    /// <summary>
    /// ingameInstructions is never assigned, so it keeps the enum's default value.
    /// </summary>
    private CanvasType chestMenu = CanvasType.ChestsMenu;
    private CanvasType ingameInstructions;
    public CanvasManager canvasManager;
    public PlayerInventory playerInventory;
    private CanvasController chestMenuController;
    private Transform itemsParent;
    private Items items;

    private bool chestMenuOpen;
    private bool blockUnpause;
    // Kept by the physics steps so that E is read once a frame in Update.
    private bool chestInRange;

    // Start is called before the first frame update
    void Start()
    {
        canvasManager.canvasControllerList.ForEach(x => {
            if(x.canvasType == chestMenu) {
                chestMenuController = x;
            }
        });

        // Slot container path inside the chest panel: first child, three levels deep.
        itemsParent = chestMenuController.transform.GetChild(0).GetChild(0).GetChild(0);
        blockUnpause = false;
        chestMenuOpen = false;

        //We create empty item space for each item up to 15 in total
        Transform itemToClone = itemsParent.GetChild(0);
        // 15 clones plus the template make 16 slots. A chest holds 1 to 4 items, so this leaves
        // room to spare.
        for(int i = 0; i < 15; i++)
        {
            GameObject itemObject = Instantiate(itemToClone.gameObject);
            itemObject.transform.SetParent(itemsParent.transform);
            itemObject.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // No physics step runs while time is stopped, so no new chest can be opened while the
        // menu is up. Checked first, as the physics step ran before Update.
        if (chestInRange && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E))
        {
            canvasManager.DeactivateCanvas(ingameInstructions);
            ChangeMenuItems();
            canvasManager.ActivateCanvas(chestMenu);

            chestMenuOpen = true;
            blockUnpause = true;

            // Stops time until the menu is closed with E below.
            Time.timeScale = 0;
        }
        if (chestMenuOpen)
        {
            if (Input.GetKeyDown(KeyCode.T))
            {
                GetAllItems();
            }
            // blockUnpause stops the same E press that opened the menu from also closing it in
            // this frame's Update.
            if (Input.GetKeyDown(KeyCode.E) && !blockUnpause)
            {
                canvasManager.DeactivateCanvas(chestMenu);
                // Undoes the pause set when the menu opened.
                Time.timeScale = 1;

                chestMenuOpen = false;
                ClearMenu();
            }
            else
            {
                // Cleared on any frame without an accepted E, so the next E press closes the menu.
                blockUnpause = false;
            }
        }
    }

    /// <summary>
    /// Runs once per physics step and stops while timeScale is 0.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Chest")
        {
            // Keeps the chest in range so the menu and GetAllItems act on it.
            items = other.transform.GetComponentInParent<Items>();
            canvasManager.ActivateCanvas(ingameInstructions);
            chestInRange = true;
        }
    }

    //When we quit the collider
    //We deactivate the in game instructions
    void OnTriggerExit()
    {
        canvasManager.DeactivateCanvas(ingameInstructions);
        chestInRange = false;
    }

    private void ClearMenu()
    {
        for(int i = 0; i < itemsParent.childCount; i++)
        {
            itemsParent.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void ChangeMenuItems()
    {
        // Needs numberOfItems to be no more than both the slot count and itemsInChest.Count.
        for(int i = 0; i< items.numberOfItems; i++)
        {
            itemsParent.GetChild(i).gameObject.SetActive(true);
            AssignItem(i, items.itemsInChest[i].image, items.itemsInChest[i].name);
        }
    }

    private void AssignItem(int index, string image, string name)
    {
        // Child 1 of a slot is the icon, loaded by path from a Resources folder. A missing path
        // gives a null sprite.
        itemsParent.GetChild(index).GetChild(1).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(image);
        // Child 0 of a slot is the name label.
        itemsParent.GetChild(index).GetChild(0).gameObject.GetComponent<Text>().text = name;
    }

    private void GetAllItems()
    {
        ItemAvailable itemInChest;
        bool addedInInventory = false;
        // Walks backwards so RemoveAt(i) never shifts an index still to be visited, and slot i
        // keeps matching item i.
        for (int i = items.itemsInChest.Count - 1; i >= 0; i--)
        {
            itemInChest = items.itemsInChest[i];
            // Items are matched by name. A match only raises the stack's amount by one.
            for(int j = 0; j < playerInventory.inventoryItemsList.Count; j++)
            {
                if(playerInventory.inventoryItemsList[j].name == itemInChest.name)
                {
                    playerInventory.inventoryItemsList[j].amount++;
                    addedInInventory = true;
                    break;
                }
            }

            if (!addedInInventory)
            {
                // A new stack starts at 1 whatever amount the chest entry held.
                itemInChest.amount = 1;
                playerInventory.AddItem(itemInChest);
            }

            items.itemsInChest.RemoveAt(i);
            itemsParent.GetChild(i).gameObject.SetActive(false);
            addedInInventory = false;
        }
        // Reopening this chest shows no slots.
        items.numberOfItems = 0;
    }
}
