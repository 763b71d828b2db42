using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller class for MainScreen UI
/// </summary>
public class MainScreen : MonoBehaviour
{
    /// <summary>
    /// Play Single Game UI
    /// </summary>
    public GameObject playSingleGame;

    /// <summary>
    /// Campaign UI
    /// </summary>
    public GameObject quavitiaCampaign;

    /// <summary>
    /// Multiplayer UI
    /// </summary>
    public GameObject multiplayer;

    /// <summary>
    /// Achievements UI
    /// </summary>
    public GameObject achievements;

    /// <summary>
    /// The quavitia updates
    /// </summary>
    public GameObject quavitiaUpdates;

    /// <summary>
    /// The store
    /// </summary>
    public GameObject store;

    /// <summary>
    /// The lightning
    /// </summary>
    public GameObject lightning;

    /// <summary>
    /// The copright
    /// </summary>
    public GameObject copyright;

    /// <summary>
    /// The user panel
    /// </summary>
    public GameObject userPanel;

    /// <summary>
    /// The credits button
    /// </summary>
    public GameObject creditsButton;

    public PerlinShake shake;

    /// <summary>
    /// The main screen
    /// </summary>
    public GameObject mainScreen;

    /// <summary>
    /// The chartboost manager
    /// </summary>
    public ChartboostManager chartboostManager;

    /// <summary>
    /// The tween speed
    /// </summary>
    public float tweenSpeed;

    /// <summary>
    /// The left panel
    /// </summary>
    public Transform leftPanel;

    /// <summary>
    /// The right panel
    /// </summary>
    public Transform rightPanel;

    /// <summary>
    /// The show position left panel
    /// </summary>
    Vector2 showPositionLeftPanel;

    /// <summary>
    /// The hide position left panel
    /// </summary>
    public Vector2 hidePositionLeftPanel;

    /// <summary>
    /// The show position right panel
    /// </summary>
    Vector2 showPositionRightPanel;

    /// <summary>
    /// The hide position right panel
    /// </summary>
    public Vector2 hidePositionRightPanel;

    /// <summary>
    /// The credits initial position
    /// </summary>
    Vector3 creditsInitialPosition;

    /// <summary>
    /// The user panel initial position
    /// </summary>
    Vector3 userPanelInitialPosition;

    /// <summary>
    /// The instance
    /// </summary>
    static MainScreen instance = null;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static MainScreen Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Sets the instance.
    /// </summary>
    void Awake()
    {
        // Instance stays null until an Awake runs, and the last MainScreen to wake replaces it.
        instance = this;
    }

    /// <summary>
    /// Starts this instance.
    /// </summary>
    public void Start()
    {
        lightning.gameObject.SetActive(false);

        // Show positions are read from the panels' layout here, before any tween moves them.
        // ShowMainScreen slides back to these values, so it must not run before Start, or the
        // default zero vectors become the targets.
        showPositionLeftPanel = leftPanel.localPosition;
        showPositionRightPanel = rightPanel.localPosition;

        // This is a world position, unlike the panels' local ones, because the credits tweens use
        // DOMove.
        creditsInitialPosition = creditsButton.transform.position;
    }

    /// <summary>
    /// Shows the main screen.
    /// </summary>
    public void ShowMainScreen()
    {
        copyright.gameObject.SetActive(false);

        lightning.gameObject.SetActive(true);
        playSingleGame.gameObject.SetActive(true);

        rightPanel.gameObject.SetActive(true);

        ShowCredits();
        HideUserPanel();

        mainScreen.SetActive(true);

        shake.PlayShake();

        // The settings panel may be absent. Its pregame flags are set only when it exists.
        if (SettingsPanel.Instance())
        {
            SettingsPanel.Instance().isPregamePanel = true;
            SettingsPanel.Instance().hasDifficultySettings = true;
            SettingsPanel.Instance().hasTimerSettings = true;
        }

        // The panels jump to their hide positions first, so the slide-in always starts from there,
        // wherever the last hide left them.
        leftPanel.localPosition = hidePositionLeftPanel;
        rightPanel.localPosition = hidePositionRightPanel;

        // DOLocalMove takes a duration, so tweenSpeed is in seconds and a larger value gives a
        // slower slide.
        leftPanel.DOLocalMove(showPositionLeftPanel, tweenSpeed);
        rightPanel.DOLocalMove(showPositionRightPanel, tweenSpeed);
    }

    /// <summary>
    /// Hides the main screen.
    /// </summary>
    public void HideMainScreen()
    {
        leftPanel.DOLocalMove(hidePositionLeftPanel, tweenSpeed);
        rightPanel.DOLocalMove(hidePositionRightPanel, tweenSpeed);

        ShowUserPanel();
        HideCredits();
    }

    /// <summary>
    /// delays the specified sec.
    /// </summary>
    /// <returns>The delay.</returns>
    /// <param name="sec">Sec.</param>
    /// <param name="anim">Anim.</param>
    public IEnumerator Delay(float sec, PBAUIAnimationEvent anim)
    {
        // The object stays inactive until the wait ends, so calls with different sec values show
        // buttons one after another.
        yield return new WaitForSeconds(sec);
        anim.gameObject.SetActive(true);
        anim.Play("mainbtnAnim");
    }

    public IEnumerator DelayBackward(float sec, PBAUIAnimationEvent anim)
    {
        yield return new WaitForSeconds(sec);
        anim.gameObject.SetActive(true);
        anim.PlayBackward("mainbtnAnim");
    }

    /// <summary>
    /// Goes to play single game.
    /// </summary>
    public void GoToPlaySingleGame()
    {
        mainScreen.SetActive(false);

        // Only a repeat visit to single game asks to reload the last team and player. The first
        // visit leaves that flag as it was.
        if (ScreenManagerSingleton.Instance.isOnPlaySigleGame)
            ScreenManagerSingleton.Instance.isLoadLastTeamAndPlayer = true;

        // The mode flags are set as a pair, single game on and campaign off, so later screens see
        // one mode.
        ScreenManagerSingleton.Instance.isOnPlaySigleGame = true;
        ScreenManagerSingleton.Instance.isOnCampaignMode = false;

        // VersusScreen must sit on this same GameObject.
        GetComponent<VersusScreen>().ShowVersusScreen();
    }

    /// <summary>
    /// Goes to campaign screen.
    /// </summary>
    public void GoToCampaignScreen()
    {
        mainScreen.SetActive(false);

        GetComponent<CampaignScreen>().ShowCampaignScreen();
    }

    /// <summary>
    /// Goes to trophy room.
    /// </summary>
    public void GoToTrophyRoom()
    {
        SceneLoader.LoadScene("TrophiesMain");
    }

    /// <summary>
    /// Shows the user panel.
    /// </summary>
    public void ShowUserPanel()
    {
    }

    /// <summary>
    /// Hides the user panel.
    /// </summary>
    public void HideUserPanel()
    {
    }

    /// <summary>
    /// Shows the credits.
    /// </summary>
    void ShowCredits()
    {
        creditsButton.SetActive(true);
        // The button is placed at world x 2000 with its start y and z, so it slides in only
        // horizontally to where it stood at Start.
        creditsButton.transform.position = new Vector3(2000, creditsInitialPosition.y, creditsInitialPosition.z);
        creditsButton.transform.DOMove(creditsInitialPosition, tweenSpeed);
    }

    /// <summary>
    /// Hides the credits.
    /// </summary>
    void HideCredits()
    {
        creditsButton.transform.DOMove(new Vector3(creditsInitialPosition.x + 2000, creditsInitialPosition.y, creditsInitialPosition.z), tweenSpeed);
    }
}
