/*
 * Collects every child CanvasController, hides them all, and then shows or hides them by
 * CanvasType. Each lookup takes the first controller of that type and does nothing when none
 * matches.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasManager : MonoBehaviour
{
    public List<CanvasController> canvasControllerList;

    protected void Awake()
    {
        this.canvasControllerList = base.GetComponentsInChildren<CanvasController>().ToList();
        // Runs in Awake, so all canvases start hidden before any Start can activate one.
        this.canvasControllerList.ForEach(x => x.gameObject.SetActive(false));
    }

    public void ActivateCanvas(CanvasType _type)
    {
        CanvasController controller = canvasControllerList.Find(x=>x.canvasType == _type);
        if (controller != null)
        {
            controller.gameObject.SetActive(true);
        }
    }

    public void DeactivateCanvas(CanvasType _type)
    {
        CanvasController controller = canvasControllerList.Find(x => x.canvasType == _type);
        if (controller != null)
        {
            controller.gameObject.SetActive(false);
        }
    }

    public void ChangeQuestCompleted(string newText)
    {
        CanvasController controller = canvasControllerList.Find(x => x.canvasType == CanvasType.QuestCompleted);
        // Writes into the first Text found under the QuestCompleted canvas.
        Text text = controller.gameObject.GetComponentsInChildren<Text>()[0];
        text.text = newText;
    }
}
