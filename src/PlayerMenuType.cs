/// <summary>
/// The menus of the player's panel that PlayerMenuManager shows and hides.
/// </summary>
public enum PlayerMenuType
{
    Inventory,
    Quests
}
