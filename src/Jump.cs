/*
 * Runs the player's jump cycle through shared static flags. In preview the player sits on
 * startingObj and waits for the jump key. It then flies toward JumpPreview.target until it touches
 * that object. At that point Possess makes the object the new starting point and returns to
 * preview.
 */
using UnityEngine;

public class Jump : MonoBehaviour
{
    public static bool isJumping = false;
    public static bool isJumpPreview = true;
    public static GameObject startingObj = null;
    public static GameObject startingObjObstacle = null;
    public GameObject cameraObj;
    public GameObject deerMeshs;
    public float jumpSpeed = 15f;
    private Rigidbody rb;
    

  
    // Start is called before the first frame update
    void Start()
    {
        startingObj = GameObject.Find("Sphere Red");
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isJumpPreview)
        {
            transform.position = startingObj.transform.position;
            if(Input.GetKeyUp(Controls.jump) && JumpPreview.target != null)
            {
                isJumpPreview = false;
                JumpToTarget();
            }
        }

        // While airborne the velocity is re-aimed at the target every frame, so the jump homes in
        // on a moving target. JumpPreview stops changing the target outside preview, so the target
        // stays set.
        if(isJumping) JumpToTarget();
    }

    private void JumpToTarget()
    {
        InsideObstacle insideObs = startingObj.GetComponent<InsideObstacle>();
        if(insideObs != null) insideObs.ReactivateObstacle();

        deerMeshs.SetActive(true);

        // The half-unit drop only happens on the first call of a jump.
        if(!isJumping) transform.position = transform.position - transform.up * .5f;
        isJumping = true;
        Vector3 dir = (JumpPreview.target.transform.position - transform.position).normalized;

        rb.velocity = dir * jumpSpeed;

        transform.rotation = Quaternion.LookRotation(dir);
    }


    public void Possess(GameObject possessedObj)
    {
        InsideObstacle insideObs = possessedObj.GetComponent<InsideObstacle>();
        if(insideObs != null) startingObjObstacle = insideObs.Obstacle;

        transform.position = possessedObj.transform.position;
        rb.velocity = Vector3.zero;

        startingObj = possessedObj;
        deerMeshs.SetActive(false);
        isJumping = false;
        isJumpPreview = true;
        // UnGlow reads target, so it must run before target is cleared.
        JumpPreview.UnGlow();
        JumpPreview.target = null;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 3 || other.gameObject.layer == 6)
        {
            if(other.gameObject == JumpPreview.target) Possess(other.gameObject);
        } 
    }
}
