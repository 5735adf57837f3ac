using UnityEngine;

public class InteractionShower : MonoBehaviour, IInteractableObject
{
    /// <summary>
    /// new hides the inherited Component.particleSystem member.
    /// </summary>
    private new ParticleSystem particleSystem;

    // Start is called before the first frame update
    void Start()
    {
        particleSystem = gameObject.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void IInteractableObject.TriggerInteraction(GameObject gameObject)
    {
        // Each interaction toggles the particles between playing and stopped.
        if (particleSystem.isStopped)
        {
            particleSystem.Play();
        }
        else
        {
            particleSystem.Stop();
        }
    }
}
