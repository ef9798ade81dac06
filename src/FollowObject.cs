using UnityEngine;

public class FollowObject : MonoBehaviour
{
    public GameObject obj;
    public Vector3 deviation;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The offset is in world space and does not rotate with obj.
        transform.position = obj.transform.position + deviation;
    }
}
