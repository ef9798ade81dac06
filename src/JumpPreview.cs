/*
 * Chooses the jump target during the preview on each physics step by sweeping a sphere along this
 * object's forward direction. It keeps platform and enemy hits that lie within maxDistance of the
 * starting object, lie beyond it, and have no layer-7 object in the way. Of these it picks the one
 * closest to the centre line and tints it white while it stays the target.
 */
using UnityEngine;

public class JumpPreview : MonoBehaviour
{

    public static GameObject target = null;
    public GameObject cursor;
    public static float maxDistance = 20f; // 20
    private static Color targetColor;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if(!Jump.isJumpPreview)
        {
            cursor.SetActive(false);
            return;
        }
        cursor.SetActive(true);

        UnGlow();

        int layerMask = LayerMask.GetMask("Platform", "Enemy");
        // The sweep reaches 20 units past maxDistance because range is measured from the starting
        // object, not from this object.
        RaycastHit[] hits = Physics.SphereCastAll(transform.position, 2f, transform.forward, maxDistance + 20, layerMask);
        
        FindClosestToCenter(hits);

        if(target != null) Glow();
    }

    private void FindClosestToCenter(RaycastHit[] raycastHits)
    {
       
        GameObject closestToCenter = null;

        float closestDistance = Mathf.Infinity;


        foreach (RaycastHit hit in raycastHits)
        {
            Vector3 targetPos = hit.transform.position;
            Vector3 cameraPos = transform.position;
            Vector3 startingObjPos = Jump.startingObj.transform.position;

            if(hit.transform.gameObject == Jump.startingObj) continue;
            if(Vector3.Distance(targetPos, startingObjPos) > maxDistance) continue;

            // Skips targets on this object's side of the starting object. For example, with this
            // object at z=0 and the start at z=10, a target at z=5 gives a dot of 50 and is
            // skipped, while one at z=15 gives -50 and is kept.
            if(Vector3.Dot(startingObjPos - cameraPos, startingObjPos - targetPos) > 0) continue;

            if(ObstacleInTraj(targetPos, startingObjPos)) continue;
            if(ObstacleInTraj(startingObjPos, targetPos)) continue;

            // This is one minus the cosine of the angle off forward: 0 straight ahead and 0.5 at
            // 60 degrees.
            float distance = Mathf.Abs(Vector3.Dot((targetPos - transform.position).normalized, transform.forward) - 1);
            if(distance < closestDistance) 
            {
                closestDistance = distance;
                closestToCenter = hit.transform.gameObject;
            }

        }

        target = closestToCenter;
    }

    private bool ObstacleInTraj(Vector3 targetPos, Vector3 startingObjPos)
    {
        startingObjPos -= Vector3.Normalize(targetPos - startingObjPos) * .5f;
        Physics.SphereCast(startingObjPos, .2f, targetPos - startingObjPos, out RaycastHit hit, Vector3.Distance(startingObjPos, targetPos));
        return hit.transform != null && hit.transform.gameObject.layer == 7;
    } 

    public static void UnGlow()
    {
        if(target != null && target.GetComponent<MeshRenderer>() != null) target.GetComponent<MeshRenderer>().material.color =  targetColor;
    }

    private void Glow()
    {
        Material mat = target.GetComponent<MeshRenderer>().material;
        // UnGlow has just restored the last target, so the colour is saved even when it is white.
        targetColor = mat.color;
        mat.color = Color.white;
    }
}
