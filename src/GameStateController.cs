/*
 * Toggles pause on Escape. Every canvas is hidden first; pausing then shows the PlayerController
 * canvas and stops time, while resuming restores time with no canvas shown.
 */
using System;
using UnityEngine;

public class GameStateController : MonoBehaviour
{
    private bool gamePaused;

    public CanvasManager canvasManager;
    
    // Start is called before the first frame update
    void Start()
    {
        this.gamePaused = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Enum.GetValues covers every CanvasType, so no canvas stays open across the toggle.
            foreach (CanvasType theType in Enum.GetValues(typeof(CanvasType)))
            {
                canvasManager.DeactivateCanvas(theType);
            }

            if (!this.gamePaused)
            {
                canvasManager.ActivateCanvas(CanvasType.PlayerController);
                Time.timeScale = 0;
                this.gamePaused = true;
            }
            else
            {
                Time.timeScale = 1;
                this.gamePaused = false;
            }
        }
    }
}
