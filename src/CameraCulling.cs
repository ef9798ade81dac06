/*
 * Each physics step first restores every object made transparent in the previous step. It then
 * gives a transparent material to obstacles on the straight line from the camera to the jump
 * target and to the player. During the jump preview, the object being jumped from also turns
 * transparent, but only while the camera's centre ray hits it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraCulling : MonoBehaviour
{
    private GameObject player;
    private List<GameObject> transparentObjs = new List<GameObject>();


    void Start()
    {
        player = FindObjectOfType<Player>().gameObject;
    }

    void FixedUpdate()
    {
        UnTransparentAll();
        if(JumpPreview.target != null) MakeObstaclesBetweenCameraAndTargetTransparent(JumpPreview.target);
        MakeObstaclesBetweenCameraAndTargetTransparent(player);
        if(Jump.isJumpPreview && CenterOfCameraHitsStartingObj()) MakeTransparent(Jump.startingObj);
    }

    private void MakeObstaclesBetweenCameraAndTargetTransparent(GameObject target)
    {
        Vector3 targetPos = target.transform.position;
        Vector3 cameraPos = transform.position;

        RaycastHit[] hits = Physics.RaycastAll(cameraPos, targetPos - cameraPos, Vector3.Distance(cameraPos, targetPos), LayerMask.GetMask("Obstacle"));

        foreach (RaycastHit hit in hits)
        {
            if(hit.transform.gameObject.GetComponent<Player>()) continue;
            // The starting object is left alone here and only turns transparent through the
            // centre-ray check.
            if(Jump.isJumpPreview && hit.transform.gameObject == Jump.startingObj) continue; 
            MakeTransparent(hit.transform.gameObject);
        }
    }

    private bool CenterOfCameraHitsStartingObj()
    {
        RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.forward, JumpPreview.maxDistance);

        foreach (RaycastHit hit in hits)
        {
            if(hit.transform.gameObject == Jump.startingObj) return true;
        }

        return false;
    }

    private void MakeTransparent(GameObject obj)
    {

        if(obj.GetComponent<MeshRenderer>() == null) return;
        
        // The material is looked up by the part of its name before the first space, so a name such
        // as 'Rock (Instance)' loads 'Rock'.
        Material mat = Resources.Load("Materials/Transparent/" + obj.GetComponent<MeshRenderer>().sharedMaterial.name.Split(' ')[0]) as Material;
        if(mat != null)  obj.GetComponent<MeshRenderer>().material = mat;
        // The object is listed even when no transparent version exists, so the restore pass still
        // covers it.
        transparentObjs.Add(obj);
    }

    private void UnTransparentAll()
    {
        foreach(GameObject obj in transparentObjs)
        {
            if(obj == null) continue;
            Material mat = Resources.Load("Materials/Opaque/" + obj.GetComponent<MeshRenderer>().sharedMaterial.name.Split(' ')[0]) as Material;
            if(mat != null)  obj.GetComponent<MeshRenderer>().material = mat;
        }

        transparentObjs.Clear();
    }
}
