using UnityEngine;

public class Selfie : MonoBehaviour
{
    Transform thisTransform;
    Transform cameraTransform;
    // Use this for initialization
    void Awake()
    {
        thisTransform = transform;
        cameraTransform = Camera.main.transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        thisTransform.LookAt(cameraTransform);
    }
}
