/*
 * Turns about its up axis by 0.3 degrees per physics step so that its back points at the player on
 * the horizontal plane, and stops once within 5 degrees either side.
 */
using UnityEngine;

public class Hedgehog : MonoBehaviour
{
    private GameObject player;
    private float rotationSpeed = .3f;

    void Start()
    {
        player = FindObjectOfType<Player>().gameObject;
    }

    void FixedUpdate()
    {
        Vector3 targetVector = player.transform.position - transform.position;
        targetVector = new Vector3(targetVector.x, 0, targetVector.z);
        float angle = Vector3.SignedAngle(-transform.forward, targetVector, Vector3.up);
        if(angle > 5) transform.Rotate(Vector3.up, rotationSpeed);
        else if(angle < -5) transform.Rotate(Vector3.up, -rotationSpeed);
    }
}
