/*
 * While state is "drugged", rolls the free-look camera back and forth, then clears the state and
 * the roll after 30 seconds.
 */
using Cinemachine;
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    public string state;
    public GameObject camera;
    private float maxTimeDrugged = 30.0f;
    private float cameraDutch = 0.0f;
    private float timeCounter;

    void Start()
    {
        
    }

    void Update()
    {
        if (this.state == "drugged")
        {
            DrugPlayer();
        }
    }

    private void DrugPlayer()
    {
        timeCounter += Time.deltaTime;
        int degree = 90;

        // Applies the roll computed on the previous frame.
        camera.GetComponent<CinemachineFreeLook>().m_Lens.Dutch = cameraDutch;
        if (timeCounter >= maxTimeDrugged)
        {
            camera.GetComponent<CinemachineFreeLook>().m_Lens.Dutch = 0.0f;
            timeCounter = 0.0f;
            this.state = "";
            return;
        }

        // PingPong runs from 0 to 90 at 60 degrees per second; subtracting 45 gives -45 to 45. At
        // Time.time 1 it is 60, so the roll is 15.
        cameraDutch = Mathf.PingPong(Time.time * degree / 1.5f, degree) - degree / 2;
    }
}
