using UnityEngine;

/// <summary>
/// Static, so every script reads the same bindings and sensitivity.
/// </summary>
public class Controls : MonoBehaviour
{
    /// <summary>
    /// Jump fires on release (GetKeyUp).
    /// </summary>
    public static KeyCode jump = KeyCode.Mouse0;
    public static float sensitivity = 5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
