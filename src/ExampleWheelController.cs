/*
 * Spins a rigidbody wheel with the arrow keys and passes its spin rate to a material property for
 * a motion effect.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public  float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the angular speed cap so the torque added each frame can keep speeding up the
        // wheel.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0, 0), ForceMode.VelocityChange);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0, 0), ForceMode.VelocityChange);
        }
        // Divided by 100 to match that cap, then clamped below: 50 rad/s gives -0.5, which is
        // clamped to -0.25.
        float motion = -m_Rigidbody.angularVelocity.x/100;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motion, -0.25f, 0.25f));
        }
    }
}
