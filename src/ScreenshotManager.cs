/*
 * Takes a screenshot over several frames with a state machine driven from LateUpdate. A camera
 * click while idle builds a fresh filename and arms the capture. The next frame captures into
 * persistentDataPath, later frames poll until the file exists, and then it is moved into a DCIM
 * folder and the panel's flash animation is triggered. Clicks are ignored until the sequence
 * returns to DoNothing.
 */
using UnityEngine;
using UnityEngine.UI;


using System.IO;

/* 
 * 0. Define the destination and folder
 * 1. Take screenshot
 * 2. Verify it's been created
 * 3. move to destination
 * 4. enable animator, show flash
 * 5. do nothing
 */
public enum ScreenshotSteps
{
    DoNothing = 0,
    TakeScreenShot = 1,
    VerifyFile = 2,
    TransferFile = 3
}

public class ScreenshotManager : MonoBehaviour
{
    public Animator panelAnimator;

    public bool isTakingScreenShot = false;

    bool firstPass = false;
    private string myFilename;
    private string myDefaultLocation;
    private string myFolderLocation;
    private string myScreenshotLocation;

    private ScreenshotSteps steps;

    void Start()
    {
        steps = ScreenshotSteps.DoNothing;


        // The name is "quavitia" plus a 17-digit timestamp to the millisecond, so shots taken close
        // together still get distinct names.
        myFilename = "quavitia" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png";
        myDefaultLocation = Application.persistentDataPath + "/" + myFilename;
        // On Android the destination is the fixed shared DCIM path; other platforms nest the
        // folder under persistentDataPath.
        myFolderLocation = Application.platform == RuntimePlatform.Android ? "/storage/emulated/0/DCIM/PHSlam/" : Application.persistentDataPath + "/DCIM/PHSlam/";
        myScreenshotLocation = myFolderLocation + myFilename;
    }



    void LateUpdate()
    {
        switch (steps)
        {
            case ScreenshotSteps.DoNothing:
                break;
            case ScreenshotSteps.TakeScreenShot:        // 1 .. take screenshot
                // The folder must exist before the later File.Move into it.
                if (!System.IO.Directory.Exists(myFolderLocation))
                {
                    System.IO.Directory.CreateDirectory(myFolderLocation);
                }

                // Only the bare filename is passed; the next step looks for the file under
                // persistentDataPath.
                Application.CaptureScreenshot(myFilename);
                steps = ScreenshotSteps.VerifyFile;

                break;
            case ScreenshotSteps.VerifyFile:            // 2 .. verify created before moving on
                // The capture is written after the frame ends, so this check repeats every
                // LateUpdate until the file appears.
                if (File.Exists(Application.persistentDataPath + "/" + myFilename))
                {
                    steps = ScreenshotSteps.TransferFile;
                }
                break;
            case ScreenshotSteps.TransferFile:          // 3 .. move and show flash
                // The source path was built from the same filename the capture used, so it matches
                // the file just verified.
                File.Move(myDefaultLocation, myScreenshotLocation);
                panelAnimator.gameObject.SetActive(true);
                panelAnimator.SetTrigger("flash");
                steps = ScreenshotSteps.DoNothing;
                break;
            default:
                break;
        }
    }

    public void OnClickedCamera()
    {
        // Only an idle machine accepts a click, so a capture in flight keeps its filename.
        if(steps == ScreenshotSteps.DoNothing)
        {
            myFilename = "quavitia" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png";
            myDefaultLocation = Application.persistentDataPath + "/" + myFilename;
            // The folder set in Start is reused; only the filename and the two full paths change
            // per shot.
            myScreenshotLocation = myFolderLocation + myFilename;
            steps = ScreenshotSteps.TakeScreenShot;
        }
    }
}
