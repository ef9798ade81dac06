/*
 * Keeps static references so that Death can be called from anywhere, such as KillOnContact. Death
 * respawns the player by having Jump possess the object named Sphere Red. Touching a layer-7
 * object kills the player unless it is the obstacle recorded by Jump.Possess.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Player : MonoBehaviour
{
    public static GameObject spawn;
    private static GameObject player;
    private static Jump jump;


    // Start is called before the first frame update
    void Start()
    {
        spawn = GameObject.Find("Sphere Red");
        player = gameObject;

        jump = GetComponent<Jump>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void Death()
    {
        Respawn();
    }

    private static void Respawn()
    {
        jump.Possess(spawn);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 7 && other.gameObject != Jump.startingObjObstacle)
        {
            Death();
        }
    }
}
