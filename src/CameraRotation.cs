/*
 * Turns this object's parent each physics step from accumulated mouse movement, scaled by
 * Controls.sensitivity, with the cursor hidden and locked.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    private Vector3 _LocalRotation = Vector3.zero;
    private Transform _XForm_Parent;


    // Start is called before the first frame update
    void Start()
    {
        _XForm_Parent = transform.parent;   
    }

    void FixedUpdate()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        RotateCamera();
    }

    private void RotateCamera()
    {
        _LocalRotation.x += Input.GetAxis("Mouse X") * Controls.sensitivity;
        _LocalRotation.y -= Input.GetAxis("Mouse Y") * Controls.sensitivity;

        Quaternion QT = Quaternion.Euler(_LocalRotation.y, _LocalRotation.x, 0);
        // Lerp clamps its factor to 1, so the parent snaps straight to the new rotation, and pitch
        // is not limited.
        _XForm_Parent.rotation = Quaternion.Lerp(_XForm_Parent.rotation, QT, 10f);
    }

}
