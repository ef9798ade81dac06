using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InsideObstacle : MonoBehaviour
{
    public GameObject Obstacle;
    public Transform rayCastPos;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ReactivateObstacle()
    {
        StartCoroutine(ReactivateObstacleCoroutine());
    }

    private IEnumerator ReactivateObstacleCoroutine()
    {
        yield return new WaitForSeconds(.5f);
        // Clears only if the player has not since entered another obstacle.
        if(Jump.startingObjObstacle == Obstacle)
        {
            Jump.startingObjObstacle = null;
        }
    }
}
