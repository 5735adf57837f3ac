using UnityEngine;

/// <summary>
/// Shows the instructions panel near a door and plays its animation on E.
/// </summary>
public class DoorController : MonoBehaviour
{
    private CanvasType ingameInstructions;
    public CanvasManager canvasManager;

    // Start is called before the first frame update
    void Start()
    {
        ingameInstructions = CanvasType.IngameInstructions;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Door")
        {
            canvasManager.ActivateCanvas(ingameInstructions);
            // The Animator sits on a parent of the door's collider.
            Animator anim = other.GetComponentInParent<Animator>();
            if (Input.GetKeyDown(KeyCode.E))
            {
                // One trigger name is used for both opening and closing.
                anim.SetTrigger("OpenCloseDoor");
            }
        }
    }

    //When we quit the collider
    //We deactivate the in game instructions
    void OnTriggerExit(Collider other)
    {
        // Other tags are ignored, so leaving a chest does not hide the panel from here.
        if (other.tag == "Door")
        {
            canvasManager.DeactivateCanvas(ingameInstructions);
        }
    }
}
