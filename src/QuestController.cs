/*
 * Marks a trigger object with the id of the quest it completes.
 */
using UnityEngine;

public class QuestController : MonoBehaviour
{
    public string questId;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
