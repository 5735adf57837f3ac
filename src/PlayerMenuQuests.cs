/*
 * Builds one row per quest at start. Each frame after that, it swaps a row's icon when that
 * quest's completed flag changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMenuQuests : MonoBehaviour
{
    public PlayerQuestsManager playerQuestsManager;
    private Transform questItemsParent;
    private Transform questItem;
    private bool[] questsPreviousStatus;

    void Start()
    {
        Sprite incomplete = Resources.Load<Sprite>("quest-incomplete");
        // Reads the list PlayerQuestsManager loads in its own Start, so that must run first.
        questsPreviousStatus = new bool[playerQuestsManager.questsList.questsList.Count];
        questItemsParent = transform.GetChild(0).GetChild(0);
        questItem = questItemsParent.GetChild(0);
        // The existing template row shows quest 0, so the list needs at least one quest. Clones
        // for the others are appended in order, keeping row i matched to quest i.
        questItem.transform.GetChild(0).gameObject.GetComponent<Text>().text = playerQuestsManager.questsList.questsList[0].description;
        // If the sprite is missing, rows keep the template's icon.
        if (incomplete != null)
        {
            questItem.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = incomplete;
        }
        questsPreviousStatus[0] = false;
        for (int i = 1; i < playerQuestsManager.questsList.questsList.Count; i++)
        {
            GameObject newItem = Instantiate(questItem.gameObject);
            newItem.transform.GetChild(0).gameObject.GetComponent<Text>().text = playerQuestsManager.questsList.questsList[i].description;
            if (incomplete != null)
            {
                newItem.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = incomplete;
            }
            newItem.transform.SetParent(questItemsParent);
            questsPreviousStatus[i] = false;
        }
    }

	void Update()
    {
        ChangeQuestStatus();
    }

    private void ChangeQuestStatus()
    {
        for (int i = 0; i < playerQuestsManager.questsList.questsList.Count; i++)
        {
            bool questStatus = playerQuestsManager.questsList.questsList[i].completed;
            // The previous status starts false, so quests already completed get the complete icon
            // on the first Update. Sprites are loaded only when a status changes.
            if(questStatus != questsPreviousStatus[i])
            {
                if (questStatus)
                {
                    questItemsParent.GetChild(i).GetChild(1).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("quest-complete");
                }
                else
                {
                    questItemsParent.GetChild(i).GetChild(1).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("quest-incomplete");
                }
                questsPreviousStatus[i] = questStatus;
            }
        }
    }
}
