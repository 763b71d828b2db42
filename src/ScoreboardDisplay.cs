/*
 * Pushes game state to pairs of Text labels, an overlay set and a court set: scores, quarter, team
 * names and the two clocks. It also sends the clock strings to NemesisPHSlam and drives the
 * scoreboard Animator's Show trigger and speed. Clock updates redraw only when the whole-second
 * value changes, using the cached currentGameClock and currentShotClock.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoreboardDisplay : MonoBehaviour
{
    #region Reference
    public Text quarterLabel;
    public Text quarterLabelCourt;

    public Text[] shotClockLabels;    
    public Text shotClockLabelCourt;

    public Text gameClockLabel;
    public Text gameClockLabelCourt;

    public Text scoreALabel;
    public Text scoreBLabel;

    public Text scoreALabelCourt;
    public Text scoreBLabelCourt;

    public Text titleLabel;

    public int scoreA = 0;
    public int scoreB = 0;

    public Animator scoreBoardAnimator;

    public Text TeamALabel;
    public Text TeamBLabel;

    public Text TeamACourtNameLabel;
    public Text TeamBCourtNameLabel;

    public bool Show;
    public bool Hide;
    #endregion

    /// <summary>
    /// Last whole seconds drawn. Both start at 0, so a first update below one second is skipped and
    /// the labels keep their old text.
    /// </summary>
    int currentGameClock;
    int currentShotClock;

    public void UpdateTeamCourtLabel(string teamLeft, string teamRight)
    {
        TeamACourtNameLabel.text = teamLeft;
        TeamBCourtNameLabel.text = teamRight;
    }

    public void UpdateTeamLabel(string teamLeft, string teamRight)
    {
        TeamALabel.text = teamLeft;
        TeamBLabel.text = teamRight;
    }

    #region Property
    /// <summary>
    /// The getter reads the court label only. The setter writes every overlay shot clock label and
    /// the court one.
    /// </summary>
    string shotClockLabel
    {
        get
        {
            return shotClockLabelCourt.text;
        }

        set
        {
            foreach (Text label in shotClockLabels)
            {
                label.text = value;
            }
            shotClockLabelCourt.text = value;
        }
    }

    #endregion
    /// <summary>
    /// Shows or hides only the overlay labels. The court shot clock label is left as it is.
    /// </summary>
    public void ShotClockedEnabled(bool val)
    {
        foreach (Text label in shotClockLabels)
        {
            label.enabled = val;
        }
    }

    #region Boards

    public void ZeroSpeed()
    {
        scoreBoardAnimator.speed = 0;
    }

    public void NormalSpeed()
    {
        scoreBoardAnimator.speed = 1;
    }

    public void UpdateQuarterLabel(string _quarterText)
    {
        this.quarterLabel.text = _quarterText;
        this.quarterLabelCourt.text = _quarterText;
    }

    public void UpdateShotClock(float shotClockRemaining)
    {
        // The value is truncated, so 23.9 and 23.1 both count as 23, and the second call returns
        // early.
        if (currentShotClock == (int)shotClockRemaining)
        { return; }

        currentShotClock = (int)shotClockRemaining;

        float seconds = (int)shotClockRemaining;

        this.shotClockLabel = string.Format("{0}", seconds);
        NemesisPHSlam.UpdateShotClock(shotClockLabel);
    }

    public void UpdateGameClock(float gameClockRemaining)
    {
        if(currentGameClock == (int)gameClockRemaining)
        { return; }
        
        currentGameClock = (int)gameClockRemaining;

        // 125.7 gives min 2 and seconds 5, shown as "2:05". Under a minute, 45.3 shows ":45" and
        // 5.2 shows ":5", with no zero padding.
        int min = (int)(gameClockRemaining / 60f);
        float secondsF = (gameClockRemaining % 60f);
        float seconds = (int)secondsF;

        if (min > 0)
        {
            this.gameClockLabel.text = string.Format("{0}:{1:00}", min, seconds);
        }
        else
        {
            this.gameClockLabel.text = string.Format(":{0}", seconds);
        }

        this.gameClockLabelCourt.text = this.gameClockLabel.text;

        NemesisPHSlam.UpdateGameClock(gameClockLabelCourt.text);
    }

    public void ShowScoreBoard()
    {
        // When NemesisPHSlam reports it is activated, the Show trigger is not set.
        if (NemesisPHSlam.IsActivated())
            return;

        scoreBoardAnimator.SetTrigger("Show");
    }

    public void UpdateScoreLeft(int _scoreA)
    {
        this.scoreA = _scoreA;
        // Concatenating with an empty string turns the int into its text.
        this.scoreALabel.text = scoreA + string.Empty;
        this.scoreALabelCourt.text = scoreALabel.text;
    }

    public void UpdateScoreRight(int _scoreB)
    {
        this.scoreB = _scoreB;
        this.scoreBLabel.text = scoreB + string.Empty;
        this.scoreBLabelCourt.text = scoreBLabel.text;
    }
    #endregion
}
