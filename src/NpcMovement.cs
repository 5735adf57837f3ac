/*
 * Drives a wandering NPC without physics. Each frame IdleMovement switches between walking on a
 * random heading and standing still for random spans. Animation mirrors that state in the animator
 * and the visible face, and Death tips the NPC onto one side chosen when it was built. All state
 * lives in the instance, so each NPC wanders on its own.
 */
using UnityEngine;

public class NpcMovement
{
    public Transform npcTransform;
    private Animator animator;
    private GameObject idleFace, runFace, jumpFace;

    private int typeOfDeath;

    private bool moving = false;
    private float moveSpeed = 2f;
    private int rotationDirection;
    private float timePassedInMiliSec;
    private int actionTimeInMiliSec;

    /// <summary>
    /// The face objects are found under this NPC's own transform, so each instance changes its
    /// own faces.
    /// </summary>
    public NpcMovement(Transform npcTransform)
    {
        this.npcTransform = npcTransform;
        // A missing face path leaves the field null, and ChangeToFace then does nothing.
        idleFace = npcTransform.Find("LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head/GEO_FaceIdle")?.gameObject;
        runFace = npcTransform.Find("LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head/GEO_FaceRun")?.gameObject;
        jumpFace = npcTransform.Find("LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head/GEO_FaceJump")?.gameObject;

        // The integer Range excludes its upper bound, giving 0 to 4; 4 falls to the default case,
        // the same pose as 3.
        typeOfDeath = Random.Range(0, 5);
    }

    public void IdleMovement()
    {
        // Time spent in the current phase, in milliseconds.
        timePassedInMiliSec += Time.deltaTime * 1000;
        // Because moving starts false and both timers start at zero, the first call begins a walk
        // at once.
        if (moving)
        {
            // Heading is a yaw in degrees; Translate moves along the local forward axis at 2 units
            // per second.
            npcTransform.eulerAngles = new Vector3(0, rotationDirection, 0);
            npcTransform.Translate(new Vector3(0, 0, 1) * moveSpeed * Time.deltaTime);
            if(timePassedInMiliSec >= actionTimeInMiliSec)
            {
                moving = false;
                timePassedInMiliSec = 0;
                // Each phase lasts 0 to 2999 ms, and a new heading is drawn only when a walk
                // starts.
                actionTimeInMiliSec = Random.Range(0, 3000);
            }
        }
        else
        {
            if(timePassedInMiliSec >= actionTimeInMiliSec)
            {
                moving = true;
                timePassedInMiliSec = 0;
                actionTimeInMiliSec = Random.Range(0, 3000);
                rotationDirection = Random.Range(0, 360);
            }
        }
    }

    public void Death()
    {
        // Clearing moving makes Animation show the idle state afterwards.
        moving = false;
        switch (typeOfDeath)
        {
            case 0:
                npcTransform.eulerAngles = new Vector3(0, 0, 90);
                break;
            case 1:
                npcTransform.eulerAngles = new Vector3(0, 0, -90);
                break;
            case 2:
                npcTransform.eulerAngles = new Vector3(-90, 0, 0);
                break;
            case 3:
                npcTransform.eulerAngles = new Vector3(90, 0, 0);
                break;
            default:
                npcTransform.eulerAngles = new Vector3(90, 0, 0);
                break;
        }
    }

    public void Animation(Animator animator)
    {
        if (animator)
        {
            // Parameter value 1 plays running with the run face; 0 plays idle with the idle face.
            if (moving )
            {
                ChangeToFace(runFace);
                animator.SetInteger("NpcCurrentAnimation", 1);
            }
            else
            {
                ChangeToFace(idleFace);
                animator.SetInteger("NpcCurrentAnimation", 0);
            }
        }
    }

    private void ChangeToFace(GameObject face)
    {
        // Acts only when all three faces were found; then exactly the requested face is shown.
        if (idleFace && runFace && jumpFace)
        {
            if(face == idleFace)
            {
                idleFace.SetActive(true);
                runFace.SetActive(false);
                jumpFace.SetActive(false);
                return;
            }
            if(face == runFace)
            {
                idleFace.SetActive(false);
                runFace.SetActive(true);
                jumpFace.SetActive(false);
                return;
            }
            if(face == jumpFace)
            {
                idleFace.SetActive(false);
                runFace.SetActive(false);
                jumpFace.SetActive(true);
                return;
            }
        }
    }

}
