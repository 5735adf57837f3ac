using UnityEngine;

/// <summary>
/// Shows the instructions panel near a door and plays its animation on E.
/// </summary>
public class DoorController : MonoBehaviour
{
    private CanvasType ingameInstructions;
    public CanvasManager canvasManager;
    // The door in range, kept by the physics steps so that E is read once a frame in Update.
    private Animator door;

    // Start is called before the first frame update
    void Start()
    {
        ingameInstructions = CanvasType.IngameInstructions;
    }

    void Update()
    {
        // No physics step runs while time is stopped, so no door is used then.
        if (door && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E))
        {
            // One trigger name is used for both opening and closing.
            door.SetTrigger("OpenCloseDoor");
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Door")
        {
            canvasManager.ActivateCanvas(ingameInstructions);
            // The Animator sits on a parent of the door's collider.
            door = other.GetComponentInParent<Animator>();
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
            door = null;
        }
    }
}
