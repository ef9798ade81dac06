using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMovements : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Takes 50 frames whatever the frame rate. For example, distance 10 moves 0.2 per frame along
    /// the current forward.
    /// </summary>
    public IEnumerator MoveForward(float distance)
    {
        for(int i = 0; i < 50; i++)
        {
            transform.position += transform.forward * distance / 50;
            yield return null;
        }
    }
}
