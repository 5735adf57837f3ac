using UnityEngine;

public class PlayerObjectsInteractor : MonoBehaviour
{
    public CanvasManager canvasManager;
    private CanvasType ingameInstructions;

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    /// <summary>
    /// Expects an IInteractableObject on the object or one of its parents.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Interaction")
        {
            canvasManager.ActivateCanvas(ingameInstructions);
            if (Input.GetKeyDown(KeyCode.E))
            {
                other.GetComponentInParent<IInteractableObject>().TriggerInteraction(gameObject);
            }
        }
    }

    private void OnTriggerExit()
    {
        canvasManager.DeactivateCanvas(ingameInstructions);
    }
}
