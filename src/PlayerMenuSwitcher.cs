/*
 * Wires a UI button to show one menu type: on click it hides the menus of every PlayerMenuType,
 * then shows playerMenuToShow.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMenuSwitcher : MonoBehaviour
{
    public PlayerMenuManager playerMenuManager;
    private Button menuButton;
    public PlayerMenuType playerMenuToShow;

    // Start is called before the first frame update
    void Start()
    {
        menuButton = GetComponent<Button>();
        menuButton.onClick.AddListener(OnButtonClick);
    }

    private void OnButtonClick()
    {
        foreach (PlayerMenuType type in System.Enum.GetValues(typeof(PlayerMenuType)))
        {
            playerMenuManager.DeactivatePlayerMenu(type);
        }
        playerMenuManager.ActivatePlayerMenu(playerMenuToShow);
    }
}
