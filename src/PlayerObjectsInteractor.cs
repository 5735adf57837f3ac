using UnityEngine;

public class PlayerObjectsInteractor : MonoBehaviour
{
    public CanvasManager canvasManager;
    private CanvasType ingameInstructions;
    // The object in range, kept by the physics steps so that E is read once a frame in Update.
    private Collider interactable;

    void Start()
    {
        
    }
    
    void Update()
    {
        // No physics step runs while time is stopped, so nothing is used then.
        if (interactable && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E))
        {
            interactable.GetComponentInParent<IInteractableObject>().TriggerInteraction(gameObject);
        }
    }

    /// <summary>
    /// Expects an IInteractableObject on the object or one of its parents.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Interaction")
        {
            canvasManager.ActivateCanvas(ingameInstructions);
            interactable = other;
        }
    }

    private void OnTriggerExit()
    {
        canvasManager.DeactivateCanvas(ingameInstructions);
        interactable = null;
    }
}
