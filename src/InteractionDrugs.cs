using UnityEngine;

public class InteractionDrugs : MonoBehaviour, IInteractableObject
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    /// <summary>
    /// The interacting object must carry a PlayerState, and its state becomes "drugged".
    /// </summary>
    void IInteractableObject.TriggerInteraction(GameObject gameObject)
    {
        PlayerState playerState = gameObject.GetComponent<PlayerState>();
        playerState.state = "drugged";
    }
}
