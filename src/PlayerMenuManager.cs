/*
 * Keeps the menu panels found under this object and shows or hides them by PlayerMenuType.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMenuManager : MonoBehaviour
{
	public List<PlayerMenuController> playerMenuControllerList;

    protected void Awake()
    {
        // Collects the controllers in children and hides them, so every menu starts closed.
        playerMenuControllerList = GetComponentsInChildren<PlayerMenuController>().ToList();
        playerMenuControllerList.ForEach(x => x.gameObject.SetActive(false));
    }

    public void ActivatePlayerMenu(PlayerMenuType _type) 
    {
        // Uses the first controller with the type; a type with no controller is ignored.
        PlayerMenuController playerMenuController = playerMenuControllerList.Find(x => x.playerMenuType == _type);
        if(playerMenuController != null)
        {
            playerMenuController.gameObject.SetActive(true);
        }
    }

    public void DeactivatePlayerMenu(PlayerMenuType _type)
    {
        PlayerMenuController playerMenuController = playerMenuControllerList.Find(x => x.playerMenuType == _type);
        if (playerMenuController != null)
        {
            playerMenuController.gameObject.SetActive(false);
        }
    }
}
