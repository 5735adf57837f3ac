/*
 * Lets the player befriend and vaccinate NPCs. Trigger contact records the NPC and shows the
 * fitting prompt; Update then reads keys, checks the inventory by item name, and updates NPC
 * state, quests, inventory and prompts. F turns a non-friend into a friend when the player holds
 * the NPC's desired item. V replaces a friend not yet vaccinated with a new character when the
 * player holds "Vacina".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerNpcInteractor : MonoBehaviour
{
    public CanvasManager canvasManager;
    private PlayerQuestsManager playerQuestsManager;
    private CanvasType ingameInstructionsFriend = CanvasType.IngameInstructionsFriend;
    private CanvasType ingameInstructionsVacine = CanvasType.IngameInstructionsVacine;
    private PlayerInventory playerInventory;
    // The NPC in range, kept by the physics steps so that V and F are read once a frame in Update.
    private NpcController npcInRange;

    void Start()
    {
        playerInventory = transform.GetComponent<PlayerInventory>();
        playerQuestsManager = transform.GetComponent<PlayerQuestsManager>();
    }

    void Update()
    {
        // No physics step runs while time is stopped, so no NPC is met then.
        if (npcInRange && Time.timeScale > 0)
        {
            NpcFriendManager npcFriendManager = npcInRange.npcFriendManager;
            NpcVacine npcVacinationManager = npcInRange.npcVacine;
            // Needs the NPC to be a friend already and not yet vaccinated.
            if (Input.GetKeyDown(KeyCode.V) && npcFriendManager.IsFriend && !npcVacinationManager.vacinated)
            {
                if(ItemInInventory("Vacina"))
                {
                    npcFriendManager.IsFriend = false;
                    // Spawns the replacement from the npc2Prefab slot at the NPC's position, then
                    // removes the old character.
                    npcVacinationManager.CreateNewCharacter(1);
                    npcInRange.DestroyCharacter();
                    // "0006" and "0003" are quest ids that PlayerQuestsManager matches against
                    // Quests.json entries.
                    playerQuestsManager.CompleteQuest("0006");
                    // Removes one unit of the vaccine item.
                    playerInventory.RemoveItem("Vacina");
                    canvasManager.DeactivateCanvas(ingameInstructionsVacine);
                }
            }
            if (Input.GetKeyDown(KeyCode.F) && !npcFriendManager.IsFriend)
            {
                // The item name must match the NPC's desired item exactly.
                if (ItemInInventory(npcFriendManager.desiredItem.name))
                {
                    npcFriendManager.BecomeFriend();
                    playerQuestsManager.CompleteQuest("0003");
                    playerInventory.RemoveItem(npcFriendManager.desiredItem.name);
                    canvasManager.DeactivateCanvas(ingameInstructionsFriend);
                }

            }
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            // Y removes one "Vacina" with no NPC needed.
            playerInventory.RemoveItem("Vacina");
        }
    }

    /// <summary>
    /// Runs each physics step while touching an NPC: shows the prompts and keeps the NPC for
    /// Update, which reads the keys.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Npc")
        {
            NpcController npcCompleteController = other.GetComponentInParent<NpcController>();
            NpcFriendManager npcFriendManager = npcCompleteController.npcFriendManager;
            NpcVacine npcVacinationManager = npcCompleteController.npcVacine;
            if (npcCompleteController != null && npcFriendManager != null && npcVacinationManager != null)
            {
                // A non-friend shows the friend prompt; a friend not yet vaccinated shows the
                // vaccine prompt.
                if (!npcFriendManager.IsFriend)
                {
                    canvasManager.ActivateCanvas(ingameInstructionsFriend);
                }
                if (npcFriendManager.IsFriend && !npcVacinationManager.vacinated)
                {
                    canvasManager.ActivateCanvas(ingameInstructionsVacine);
                }
                npcInRange = npcCompleteController;
            }
        }
    }

    private void OnTriggerExit()
    {
        // Leaving any trigger clears both prompts and the NPC.
        canvasManager.DeactivateCanvas(ingameInstructionsFriend);
        canvasManager.DeactivateCanvas(ingameInstructionsVacine);
        npcInRange = null;
    }

    private bool ItemInInventory(string desiredItemName)
    {
        // Matches by name only, so an entry of any amount counts.
        List<ItemAvailable> inventoryItemsList = playerInventory.inventoryItemsList;
        for(int x = 0; x < inventoryItemsList.Count; x++)
        {
            if(inventoryItemsList[x].name == desiredItemName)
            {
                return true;
            }
        }
        return false;
    }
}
