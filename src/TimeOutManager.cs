/*
 * Fills the time-out panel's clock texts. UpdateInfo shows the panel, then writes the game clock
 * and the shot clock, but skips all text updates while the whole-second game clock matches the
 * previous call's.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimeOutManager : MonoBehaviour
{
    public Image homeLogo;
    public Image awayLogo;
    public Image homePlayer1;
    public Image homePlayer2;
    public Image awayPlayer1;
    public Image awayPlayer2;
    public Text HomeScore;
    public Text AwayText;
    public Text homePlayer1Text;
    public Text homePlayer2Text;
    public Text awayPlayer1Text;
    public Text awayPlayer2Text;
    public Text currentTimeText;
    public Text currentShotClockText;
    public GameObject timeOutGO;
    private int currentGameClock;
    public void UpdateInfo(float currentTime, float currentShotClock)
    {
        this.timeOutGO.SetActive(true);
        // currentGameClock starts at 0, so a first call at less than one second also returns
        // before any text is written.
        if (this.currentGameClock == (int)currentTime)
        {
            return;
        }
        this.currentGameClock = (int)currentTime;
        // For example, 125.7 s gives 2 minutes and 5 seconds, shown as "2:05". Below one minute
        // only the whole seconds are shown.
        int minutes = (int)(currentTime / 60f);
        float secondsF = currentTime % 60f;
        float seconds = (int)secondsF;
        if (minutes > 0)
        {
            this.currentTimeText.text = string.Format("Game Clock: {0}:{1:00}", minutes, seconds);
        }
        else
        {
            this.currentTimeText.text = string.Format("Game Clock :{0}", seconds);
        }
        // Above 10 s the shot clock shows at most one decimal, so 12.34 becomes "12.3". From 10 s
        // down it shows up to two, so 8.456 becomes "8.46".
        if (currentShotClock > 10f)
        {
            this.currentShotClockText.text = string.Format("Shot Clock: {0:0.#} sec", currentShotClock);
        }
        else
        {
            this.currentShotClockText.text = string.Format("Shot Clock: {0:0.##} sec", currentShotClock);
        }
    }
}
