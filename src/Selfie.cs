using UnityEngine;

public class Selfie : MonoBehaviour
{
    Transform thisTransform;
    Transform cameraTransform;

    /// <summary>
    /// With an orthographic camera the object faces along the camera's view instead of toward the
    /// camera's position, since all view rays are parallel.
    /// </summary>
    public bool isOrtho;

    // Use this for initialization
    void Awake()
    {
        thisTransform = transform;
        cameraTransform = Camera.main.transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        LookAtCamera();
    }

    public void LookAtCamera()
    {
        if (isOrtho)
            thisTransform.LookAt(thisTransform.position - cameraTransform.forward);
        else
            thisTransform.LookAt(cameraTransform);
    }
}
