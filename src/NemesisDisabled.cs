/*
 * On Start, keeps the object active only when NemesisPHSlam.IsActivated() returns false.
 */
using UnityEngine;

public class NemesisDisabled : MonoBehaviour
{
    void Start()
    {

        gameObject.SetActive(!NemesisPHSlam.IsActivated());
    }
}
