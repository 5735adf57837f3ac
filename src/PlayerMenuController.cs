using UnityEngine;

public class PlayerMenuController : MonoBehaviour
{
    /// <summary>
    /// Key used by PlayerMenuManager to find this menu.
    /// </summary>
    public PlayerMenuType playerMenuType;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
