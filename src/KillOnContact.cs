using UnityEngine;

public class KillOnContact : MonoBehaviour
{
    public bool isDisabled;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Ignored once a DeactivateKillOnContact trigger has disabled it.
        if(other.GetComponent<Player>() != null && !isDisabled)
        {
            other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            // Death respawns through Possess, which puts the player back on the spawn object.
            Player.Death();
        }
    }
}
