using System;
using UnityEngine;

/// <summary>
/// Drives one NPC: movement, friendships, combat and vaccination. After death it spawns a
/// replacement and later removes itself.
/// </summary>
public class NpcController : MonoBehaviour
                              
{
    //Variables to create a box around the npc
    //the box is the npc area.
    //when the player get in this area it checks 
    //if it is the player and if the player has the vacine
    //we use box colider in cubes
    public GameObject triggerCubePrefab;
    private GameObject triggerCube;

    public GameObject triggerCubeAttackPrefab;
    private GameObject triggerCubeAttack;

    public GameObject npc1Prefab;

    public GameObject npc2Prefab;

    public GameObject kennyPrefab;

    //Sprite that shows the status about vacinated or not and relationship
    public GameObject statusSpritePrefab;

    public NpcMovement npcMovement;

    public NpcFriendManager npcFriendManager;

    public NpcCombat npcCombat;

    public NpcVacine npcVacine;

    private Animator animator;

    public bool vacinated;
    public bool kenny;

    //to create new character
    private float newCharacterMaxTimer = 30;
    private bool characterCreated;
    private bool createCharacterAvailable;
    private float newCharacterTimer;

    //to kill character
    private float destroyCharacterMaxTimer = 120;
    private bool destroyCharacterAvailable;
    private float destroyCharacterTimer;

    //to look if vacined and to kill characters who is not
    private float killCharacterTimer;
    private float killCharacterMaxTimer = 10;
    private int deathProbability = 50;

    // Start is called before the first frame update
    void Start()
    {
        if (kenny)
        {
            // Destruction waits 31 s, just after the replacement at 30 s. Other NPCs wait 120 s.
            this.destroyCharacterMaxTimer = newCharacterMaxTimer + 1;
        }
        // The helpers must exist before the status sprite and trigger cubes are set up below.
        this.npcMovement = new NpcMovement(transform);
        this.npcFriendManager = new NpcFriendManager(transform);
        this.npcCombat = new NpcCombat();
        this.npcVacine = new NpcVacine(transform);
        if (vacinated)
        {
            this.npcVacine.vacinated = true;
        } else
        {
            this.npcVacine.vacinated = false;
        }

        this.npcFriendManager.CreateStatusSprite();

        this.animator = GetComponent<Animator>();

        this.CreateTriggerCube();
        this.CreateTriggerCubeAttack();
        // The attack cube starts inactive.
        this.DeactivateTrigger(this.triggerCubeAttack);
    }

    // Update is called once per frame
    void Update()
    {
        // Every 10 s an unvaccinated NPC gets a 50% chance of its life dropping to 0.
        if (!this.npcVacine.vacinated)
        {
            KillNotVacinatedCharacter();
        }
        // Checked before the alive test, so a life set to 0 this frame is handled as death in the
        // same frame.
        this.npcCombat.WatchLife();
        if (this.npcCombat.alive)
        {
            this.npcMovement.IdleMovement();
            this.npcMovement.Animation(this.animator);
        }
        else
        {
            // This branch repeats every frame after death. Deactivating twice is harmless.
            this.npcMovement.Animation(this.animator);
            this.npcMovement.Death();
            this.npcFriendManager.DeactivateFriendships();
            this.DeactivateTrigger(this.triggerCube);
            this.DeactivateTrigger(this.triggerCubeAttack);

            // Both timers only run while the NPC is dead, so they measure time since death.
            CountTimeToNewCharacter();
            CountTimeToDestroyCharacter();

            if (createCharacterAvailable && !characterCreated)
            {
                // Set first so only one replacement is ever created per NPC.
                characterCreated = true;
                if (!kenny)
                {
                    // Integer Range excludes the max, so this passes 0 or 1. Kenny always passes
                    // 2.
                    npcVacine.CreateNewCharacter(UnityEngine.Random.Range(0, 2));
                } else
                {
                    npcVacine.CreateNewCharacter(2);
                }
            }

            if (destroyCharacterAvailable)
            {
                DestroyCharacter();
            }
        }
    }

    //--------------------------------------------destroy------------
    public void DestroyCharacter()
    {
        Destroy(gameObject);
    }

    //-------------------------------new character--------------------
    private void CountTimeToNewCharacter()
    {
        // Replacement becomes available 30 s after death.
        if(newCharacterTimer < newCharacterMaxTimer)
        {
            newCharacterTimer += Time.deltaTime;
        } else
        {
            createCharacterAvailable = true;
        }
    }

    private void CountTimeToDestroyCharacter()
    {
        if(destroyCharacterTimer < destroyCharacterMaxTimer)
        {
            destroyCharacterTimer += Time.deltaTime;
        } else
        {
            destroyCharacterAvailable = true;
        }
    }

    //--------if not vacine kill the npc
    private void KillNotVacinatedCharacter()
    {
        killCharacterTimer += Time.deltaTime;
        // Resets the timer on each roll. Range(0, 100) gives 0 to 99, so below 50 is a 50% chance.
        if (killCharacterTimer >= killCharacterMaxTimer)
        {
            this.killCharacterTimer = 0;
            int randomNumber = UnityEngine.Random.Range(0, 100);
            if (randomNumber < deathProbability)
            {
                this.npcCombat.life = 0;
            }
        }
    }

    //----------------damage-----------
    //this method receives damage 
    //if the player hit it with the stick
    private void OnTriggerEnter(Collider other)
    {
        // npcCombat is created in Start. The guard skips hits that arrive before that.
        if (npcCombat != null)
        {
            this.npcCombat.ReceiveDamage(other);
        }
    }

    private void CreateTriggerCube()
    {
        //this method creates the npc area
        //the area is the area around the npc that the player can talk to
        this.triggerCube = Instantiate(this.triggerCubePrefab);
        // Tagged "Npc" and centred on the NPC, marking the area where the player can talk to it.
        this.triggerCube.tag = "Npc";
        this.triggerCube.transform.SetParent(this.transform);
        this.triggerCube.transform.localPosition = new Vector3(0, 0, 0);
    }

    private void CreateTriggerCubeAttack()
    {
        this.triggerCubeAttack = Instantiate(this.triggerCubeAttackPrefab);
        // Tagged "Attack", the tag NpcCombat.ReceiveDamage counts as a hit.
        this.triggerCubeAttack.tag = "Attack";
        this.triggerCubeAttack.transform.SetParent(this.transform);
        // Placed 0.6 units along the NPC's local z axis.
        this.triggerCubeAttack.transform.localPosition = new Vector3(0, 0, 0.6f);
    }

    private void DeactivateTrigger(GameObject trigger)
    {
        trigger.SetActive(false);
    }
}
