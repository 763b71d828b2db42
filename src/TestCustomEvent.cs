using UnityEngine;
using DarkTonic.MasterAudio;

public class TestCustomEvent : MonoBehaviour
{
    public bool testEvent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Inspector toggle: fires "TestEvent" at this object's position once, then resets itself.
        if (testEvent)
        {
            testEvent = false;
            MasterAudio.FireCustomEvent("TestEvent", transform.position);
        }
    }

    public void Clicked()
    {
        BSDebugger.Log("PlayerClicked");
    }
}
