/*
 * Root of Quests.json; JsonUtility fills questsList by field name.
 */
using System.Collections.Generic;

[System.Serializable]
public class QuestsList
{
    public List<Quest> questsList;
}
