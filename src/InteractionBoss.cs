/*
 * Spawns one enlarged copy of a prefab when interacted with, at most once per two seconds.
 * TriggerInteraction only sets a request flag; Update runs the cooldown and serves the request
 * when it is allowed.
 */
using UnityEngine;

public class InteractionBoss : MonoBehaviour, IInteractableObject
{
    public GameObject npc1Prefab;

    private float generateBossMaxTime = 2f;
    private float generateBossTimer;
    private bool createBossAvailable = true;
    private bool createBoss = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (generateBossTimer < generateBossMaxTime)
        {
            generateBossTimer += Time.deltaTime;
        }
        else
        {
            createBossAvailable = true;
        }
        // A request made during the cooldown is kept and served once the timer reaches 2 seconds.
        if (createBossAvailable && createBoss)
        {
            createBoss = false;
            createBossAvailable = false;
            generateBossTimer = 0;

            instantiateBoss();
        }
    }

    private void instantiateBoss()
    {
        // The scale is set on the prefab before cloning so the copy is 20 times larger, then
        // restored to 1.
        npc1Prefab.transform.localScale = new Vector3(20, 20, 20);
        Instantiate(npc1Prefab, new Vector3(30, 30, 30), Quaternion.identity);
        npc1Prefab.transform.localScale = new Vector3(1, 1, 1);
    }

    void IInteractableObject.TriggerInteraction(GameObject gameObject)
    {
        createBoss = true;
    }
}
