/*
 * Loads the quest list from a JSON file and marks quests complete from several sources: pressing E
 * at a quest spot, standing in a "Party" trigger, leaving a "Home" trigger, and calls from other
 * scripts. A quest completed for the first time shows a canvas with its description, which is
 * hidden again five seconds later.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Windows;
using File = System.IO.File;

public class PlayerQuestsManager : MonoBehaviour
{
    public QuestsList questsList;

    public CanvasManager canvasManager;
    private CanvasType ingameInstructions;
    private CanvasType questCompleted = CanvasType.QuestCompleted;
    private float questCompletedCounter = 0;
    private float questCompletedMaxCounter = 5;
    private bool deactivateQuestCompleteCanvas;
    // The quest spot in range, kept by the physics steps so that E is read once a frame in Update.
    private QuestController questSpot;

    void Start()
    {
        questsList = GetQuests();
    }

    void Update()
    {
        // No physics step runs while time is stopped, so no quest spot is used then.
        if (questSpot && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E))
        {
            CompleteQuest(questSpot.questId);
        }
        showQuestCompletedCanvas();
    }

    private void showQuestCompletedCanvas()
    {
        // CompleteQuest resets this to 0, so the canvas closes 5 s after the latest newly
        // completed quest. Once past 5 s, the hide runs every frame until the next completion.
        questCompletedCounter += Time.deltaTime;
        if (questCompletedCounter >= questCompletedMaxCounter)
        {
            deactivateQuestCompleteCanvas = true;
        }
        if (deactivateQuestCompleteCanvas)
        {
            canvasManager.DeactivateCanvas(questCompleted);
            deactivateQuestCompleteCanvas = false;
        }
    }

    private QuestsList GetQuests()
    {
        // Reads StreamingAssets/Quests.json under the data folder. JsonUtility fills QuestsList by
        // field name, so the file needs a questsList array whose entries have id, description and
        // completed.
        string dataAsJson = File.ReadAllText(Application.dataPath + "/StreamingAssets/Quests.json");
        return JsonUtility.FromJson<QuestsList>(dataAsJson);
    }


    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Quest")
        {
            questSpot = other.GetComponentInParent<QuestController>();
            canvasManager.ActivateCanvas(ingameInstructions);
        }
        if (other.tag == "Party") //party não precisa de interação
        {
            QuestController questInteraction = other.GetComponentInParent<QuestController>();
            // Runs every physics step while inside, but CompleteQuest shows the canvas only the
            // first time.
            CompleteQuest(questInteraction.questId);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Any exit hides the prompt and forgets the spot.
        canvasManager.DeactivateCanvas(ingameInstructions);
        questSpot = null;
        if (other.tag == "Home")
        {
            QuestController questInteraction = other.GetComponentInParent<QuestController>();
            CompleteQuest(questInteraction.questId);
        }
    }

    /// <summary>
    /// Acts on the first quest with the id; an unknown id does nothing. Completing a quest again
    /// keeps the flag without showing the canvas again.
    /// </summary>
    public void CompleteQuest(string questId)
    {
        for (int i = 0; i < questsList.questsList.Count; i++)
        {
            if (questsList.questsList[i].id == questId)
            {
                if (!questsList.questsList[i].completed)
                {
                    canvasManager.ActivateCanvas(questCompleted);
                    questCompletedCounter = 0;
                    canvasManager.ChangeQuestCompleted(questsList.questsList[i].description);
                }
                questsList.questsList[i].completed = true;
                break;
            }
        }
    }


}
