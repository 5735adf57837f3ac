/*
 * Handles the player character each frame in a fixed order: cursor lock, animation state,
 * movement, then attack. Movement is tank-style, with A and D turning and W and S moving along a
 * tracked heading through a CharacterController. Gravity and jumping are integrated by hand in the
 * vertical speed. A left click briefly shows a child trigger cube tagged "Attack", and the face
 * meshes are swapped to match the animation.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    public GameObject triggerCubeAttackPrefab;
    private GameObject triggerCubeAttack;
    private float attackTimer = 0.3f;
    private float attackMaxTime = 0.3f;


    private float moveSpeed = 7;
    private float jumpHeight = 1.5f;
    private float rotationSpeed = 4;
    private float gravity = 9.8f;

    private CharacterController character;
    private Animator animator;
    private GameObject idleFace, runFace, jumpFace;
    private Vector3 moveDirection = Vector3.zero;
    private float rotationDirection = 0.0f;

    void Start()
    {
        character = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();
        // GameObject.Find needs these full paths from an object named Player and finds only active
        // objects.
        idleFace = GameObject.Find("Player/LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head/GEO_FaceIdle");
        runFace = GameObject.Find("Player/LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head/GEO_FaceRun");
        jumpFace = GameObject.Find("Player/LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head/GEO_FaceJump");
        CreateTriggerCubeAttack();
    }

    void Update()
    {
        SwitchCursor();
        Animate();
        Move();
        Attack();
    }

    private void SwitchCursor()
    {
        // A timeScale of zero is treated as paused: the cursor is freed for menus; otherwise it is
        // hidden and locked.
        if (Time.timeScale > 0)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    private void Move()
    {
        float x = moveDirection.x;
        // The vertical speed carries over from the last frame, so falling speeds up while in the
        // air.
        float y = moveDirection.y;
        float z = moveDirection.z;

        if (Input.GetKey(KeyCode.D))
        {
            // Turning is a fixed number of degrees per frame; rotationDirection mirrors the
            // transform's yaw so the heading can be computed from it.
            rotationDirection += rotationSpeed;
            transform.Rotate(0, rotationSpeed, 0);
        }
        if (Input.GetKey(KeyCode.A))
        {
            rotationDirection -= rotationSpeed;
            transform.Rotate(0, -rotationSpeed, 0);
        }

        if (Input.GetKey(KeyCode.W))
        {
            // Heading 0 moves along +z; heading 90 gives x = 7 and z = 0.
            z = Mathf.Cos(rotationDirection * Mathf.Deg2Rad) * moveSpeed;
            x = Mathf.Sin(rotationDirection * Mathf.Deg2Rad) * moveSpeed;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            z = Mathf.Cos(rotationDirection * Mathf.Deg2Rad) * -moveSpeed;
            x = Mathf.Sin(rotationDirection * Mathf.Deg2Rad) * -moveSpeed;
        }
        else
        {
            z = 0;
            x = 0;
        }

        if (character.isGrounded)
        {
            y = 0.0f;
        }

        if (character.isGrounded && Input.GetKey(KeyCode.Space))
        {
            // A launch speed of sqrt(2 g h) reaches the jump height: sqrt(2 × 9.8 × 1.5) is about
            // 5.42 units per second.
            y += Mathf.Sqrt(jumpHeight * 2 * gravity);
        }

        // Gravity applies even when grounded, so each Move still presses down into the ground.
        y -= gravity * Time.deltaTime;
        moveDirection = new Vector3(x, y, z);
        character.Move(moveDirection * Time.deltaTime);
    }

    private void Animate()
    {
        // Animation values are 0 idle, 1 run, 2 jump and 3 attack. In the air with no click, the
        // value stays as it was.
        if (Input.GetMouseButtonDown(0))
        {
            animator.SetInteger("PlayerCurrentAnimation", 3);
        }
        else
        {
            // isGrounded here reflects the previous frame's Move, because Move runs after Animate.
            if((Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S)) && character.isGrounded)
            {
                ChangeToFace(runFace);
                animator.SetInteger("PlayerCurrentAnimation", 1);
            }
            else
            {
                if (character.isGrounded)
                {
                    ChangeToFace(idleFace);
                    animator.SetInteger("PlayerCurrentAnimation", 0);
                }
            }
        }
        // Checked last, so a jump overrides the run, idle or attack value set above.
        if (character.isGrounded && Input.GetKey(KeyCode.Space))
        {
            ChangeToFace(jumpFace);
            animator.SetInteger("PlayerCurrentAnimation", 2);
        }
    }

    private void ChangeToFace(GameObject face)
    {
        if (idleFace && runFace && jumpFace)
        {
            if (face == idleFace)
            {
                idleFace.SetActive(true);
                runFace.SetActive(false);
                jumpFace.SetActive(false);
                return;
            }
            if (face == runFace)
            {
                idleFace.SetActive(false);
                runFace.SetActive(true);
                jumpFace.SetActive(false);
                return;
            }
            if (face == jumpFace)
            {
                idleFace.SetActive(false);
                runFace.SetActive(false);
                jumpFace.SetActive(true);
                return;
            }
        }
    }

    private void Attack()
    {
        if (Input.GetMouseButtonDown(0))
        {
            triggerCubeAttack.SetActive(true);
            attackTimer = 0f;
        }
        
        // Starting the timer at its maximum keeps the cube hidden until the first click; after a
        // click it stays active for about 0.3 s.
        if (attackTimer < attackMaxTime)
        {
            attackTimer += Time.deltaTime;
        }
        else
        {
            triggerCubeAttack.SetActive(false);
        }
    }

    private void CreateTriggerCubeAttack()
    {
        triggerCubeAttack = Instantiate(triggerCubeAttackPrefab);
        triggerCubeAttack.tag = "Attack";
        triggerCubeAttack.transform.SetParent(transform);
        // Sits 0.6 units in front of the player in local space, so it turns with the player.
        triggerCubeAttack.transform.localPosition = new Vector3(0, 0, 0.6f);
        triggerCubeAttack.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        ReceiveDamage(other);
    }

    private void ReceiveDamage(Collider other)
    {
        if(other.tag == "Attack")
        {
        }
    }
}
