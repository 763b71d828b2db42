using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardAnimation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Freezes the Animator on this object by setting its playback speed to zero.
    /// </summary>
    public void DisableAnim()
    {
        GetComponent<Animator>().speed = 0;
    }

    public void EnableAnim()
    {
    }
}
