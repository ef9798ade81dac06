/*
 * Drives a rigidbody along waypoints: its own starting position, then each listed transform. On
 * reaching the current waypoint it picks the next index, faces that point and sets its velocity
 * toward it. At the end of the route it either wraps around to the start (circle) or turns back
 * (ping-pong).
 */
using System.Collections.Generic;
using UnityEngine;

public class Bird : MonoBehaviour
{
    [SerializeField] public List<Transform> transforms;
    public float speed = 10f;
    public bool isCircle;
    private List<Vector3> positions = new List<Vector3>();
    private float posMargin = .2f;
    private int posIndex;
    private int increment = 1;
    private Rigidbody rb;


    void Start()
    {
        // Index 0 is the start point, so the first physics step already counts as arrival and
        // sends the bird toward the first transform.
        positions.Add(transform.position);
        for(int i = 0; i < transforms.Count; i++)
        {
            positions.Add(transforms[i].position);
        }

        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if(IsCloseToPos()) GoToNextPos();
    }

    private bool IsCloseToPos()
    {
        return transform.position.x < positions[posIndex].x + posMargin
            && transform.position.x > positions[posIndex].x - posMargin
            && transform.position.y < positions[posIndex].y + posMargin
            && transform.position.y > positions[posIndex].y - posMargin
            && transform.position.z < positions[posIndex].z + posMargin
            && transform.position.z > positions[posIndex].z - posMargin;
    }

    private void GoToNextPos()
    {
        ChangeIndex();

        Quaternion rot = Quaternion.LookRotation(positions[posIndex] - transform.position, transform.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, 1f);
        rb.velocity = transform.forward * speed;
    }

    /// <summary>
    /// With three positions, ping-pong visits 0,1,2,1,0,1 and so on, while circle mode sets the
    /// index to -1 at the end so that adding 1 gives 0.
    /// </summary>
    private void ChangeIndex()
    {
        if(posIndex == positions.Count -1)
        {
            if(isCircle) posIndex = -1;
            else increment = -increment;
        }

        if(!isCircle && increment == -1 && posIndex == 0) increment = -increment;

        posIndex += increment;
    }
}
