using UnityEngine;

public class DeactivateKillOnContact : MonoBehaviour
{
    public KillOnContact killOnContact;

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
        // One-way: nothing here sets it back to false.
        if(other.GetComponent<Player>() != null) killOnContact.isDisabled = true;
    }
}
