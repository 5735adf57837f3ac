using UnityEngine;

/// <summary>
/// Something the player can use with E; gameObject is the one using it.
/// </summary>
public interface IInteractableObject
{
    void TriggerInteraction(GameObject gameObject);
}
