using UnityEngine;

/// <summary>
/// Marks a panel with its CanvasType so CanvasManager can find it by type.
/// </summary>
public class CanvasController : MonoBehaviour
{
    public CanvasType canvasType;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
