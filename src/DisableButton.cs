/*
 * Hides the assigned target object whenever OnClick is invoked.
 */
using UnityEngine;

public class DisableButton : MonoBehaviour
{
    public GameObject target;
    
    public void OnClick()
    {
        target.SetActive(false);
    }
}
