using UnityEngine;

public class Enemy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerExit(Collider other)
    {
        // The enemy the player jumped from is removed when the player leaves it.
        if(other.GetComponent<Player>() != null  && Jump.startingObj == gameObject) gameObject.SetActive(false);
    }
}
