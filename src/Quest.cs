/// <summary>
/// Serializable quest record holding the id, description and completion flag from Quests.json.
/// </summary>
[System.Serializable]
public class Quest
{
    public string id;
    public string description;
    public bool completed;
}
