/*
 * Keeps each side's momentum in static fields, tweens two UI sliders toward it with DOTween, and
 * decides when a side is electrified and which electrified dunk it may spend momentum on.
 * OnBasketScored routes each basket: a scorer who is not electrified earns a run bonus, which sets
 * electrified mode once the side reaches 60. An electrified scorer keeps the mode only while some
 * dunk is still affordable. UseElectrifiedDunk picks a dunk that the player's area and momentum
 * allow and pays its cost. The static methods act through the instance saved in Awake, and
 * MomentumBarHolder reads the sliders found there.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class MomentumBarManager : MonoBehaviour
{
    private static MomentumBarManager instance;
    public static Slider momentumPlayerBar;
    public static Slider momentumEnemyBar;
    [SerializeField]
    private GameObject[] playerMomentumIndicators;
    [SerializeField]
    private GameObject[] enemyMomentumIndicators;
    /// <summary>
    /// This is both the cap and the threshold for electrified mode. The getters apply it when the
    /// value is read, not when it is set.
    /// </summary>
    private static int maxMomentum = 60;
    private static int momentumPlayerSide;
    private static int momentumEnemySide;
    public static bool isPlayerElectrifiedMode;
    public static bool isEnemyElectrifiedMode;
    /// <summary>
    /// This is the size of the next bonus for each side. A basket by one side resets the other
    /// side's bonus to 0, so only an unbroken run keeps growing it.
    /// </summary>
    public static int playerAdditionalMomentum;
    public static int enemyAdditionalMomentum;
    public BSGameManager gameManager;
    private List<ElectrifiedDunk> electrifiedDunks;
    public static GameObject[] PlayerMomentumIndicators
    {
        get
        {
            return MomentumBarManager.instance.playerMomentumIndicators;
        }
    }
    public static GameObject[] EnemyMomentumIndicators
    {
        get
        {
            return MomentumBarManager.instance.enemyMomentumIndicators;
        }
    }
    /// <summary>
    /// Reading clamps and writes the cap back, so any read leaves the stored value at 60 or less.
    /// The setter stores anything, so after a += the field can hold 70 until the next read.
    /// </summary>
    public static int MomentumPlayerSide
    {
        get
        {
            if (MomentumBarManager.momentumPlayerSide >= MomentumBarManager.maxMomentum)
            {
                MomentumBarManager.momentumPlayerSide = MomentumBarManager.maxMomentum;
            }
            return MomentumBarManager.momentumPlayerSide;
        }
        set
        {
            MomentumBarManager.momentumPlayerSide = value;
        }
    }
    public static int MomentumEnemySide
    {
        get
        {
            if (MomentumBarManager.momentumEnemySide >= MomentumBarManager.maxMomentum)
            {
                MomentumBarManager.momentumEnemySide = MomentumBarManager.maxMomentum;
            }
            return MomentumBarManager.momentumEnemySide;
        }
        set
        {
            MomentumBarManager.momentumEnemySide = value;
        }
    }
    private void Awake()
    {
        MomentumBarManager.instance = this;
        // Three dunks: the fast break costs 60 for a modifier of 3, the three-point lane costs 30
        // for 3, and mid or close range costs 20 for 2. The areas don't overlap, so any one area
        // matches at most one dunk. 20 is the lowest cost, which CanAffordElectrifiedDunk relies
        // on.
        this.electrifiedDunks = new List<ElectrifiedDunk>
        {
            new ElectrifiedDunk().Initialize(new PlayerArea[]
            {
                PlayerArea.FastBreak
            }, 3, 60),
            new ElectrifiedDunk().Initialize(new PlayerArea[]
            {
                PlayerArea.ThreePointLane
            }, 3, 30),
            new ElectrifiedDunk().Initialize(new PlayerArea[]
            {
                PlayerArea.MidRange,
                PlayerArea.CloseRange
            }, 2, 20)
        };
        // The sliders are looked up by object name, so objects with these names and Slider
        // components must exist when Awake runs. Start and MomentumBarHolder both depend on these
        // statics.
        MomentumBarManager.momentumPlayerBar = GameObject.Find("PlayerMomentumBar").GetComponent<Slider>();
        MomentumBarManager.momentumEnemyBar = GameObject.Find("EnemyMomentumBar").GetComponent<Slider>();
    }
    private void Start()
    {
        // The first child of each slider is taken as its fill Image.
        Image playerBarFill = MomentumBarManager.momentumPlayerBar.GetComponent<RectTransform>().GetChild(0).GetComponent<Image>();
        Image enemyBarFill = MomentumBarManager.momentumEnemyBar.GetComponent<RectTransform>().GetChild(0).GetComponent<Image>();
        // When the electrify setting index is 1, both fills are redrawn at half alpha and keep
        // their colour.
        if (BSGameplaySettings.electrifyOnOff_index == 1)
        {
            playerBarFill.color = new Color(playerBarFill.color.r, playerBarFill.color.g, playerBarFill.color.b, 0.5f);
            enemyBarFill.color = new Color(enemyBarFill.color.r, enemyBarFill.color.g, enemyBarFill.color.b, 0.5f);
        }
    }
    /// <summary>
    /// Adds momentum to the side that IsUser picks, sets that side's electrified flag once the
    /// total reaches 60, then tweens the slider to the clamped total over one second. This method
    /// never clears the flag, and a null player changes nothing.
    /// </summary>
    private void UpdateNewMomentum(int additionalMomentum = 0, PlayerController player = null)
    {
        // With the debug switch on, neither momentum nor the sliders change, although the caller
        // has already grown the bonus.
        if (BSDebugger.debugSetings.offElectrify)
        {
            return;
        }
        if (player != null)
        {
            if (this.gameManager.IsUser(player))
            {
                // The += reads, adds and stores, so 50 + 20 stores 70. The read on the next line
                // clamps that to 60 and sets electrified mode.
                MomentumBarManager.MomentumPlayerSide += additionalMomentum;
                if (MomentumBarManager.MomentumPlayerSide >= MomentumBarManager.maxMomentum)
                {
                    MomentumBarManager.isPlayerElectrifiedMode = true;
                }
                // The tween starts from the slider's present value, not from the old total, so the
                // bar moves on from wherever it currently is.
                DOTween.To(() => MomentumBarManager.momentumPlayerBar.value, delegate(float x)
                {
                    MomentumBarManager.momentumPlayerBar.value = x;
                }, (float)MomentumBarManager.MomentumPlayerSide, 1f).SetEase(Ease.Linear);
            }
            else
            {
                MomentumBarManager.MomentumEnemySide += additionalMomentum;
                if (MomentumBarManager.MomentumEnemySide >= MomentumBarManager.maxMomentum)
                {
                    MomentumBarManager.isEnemyElectrifiedMode = true;
                }
                DOTween.To(() => MomentumBarManager.momentumEnemyBar.value, delegate(float x)
                {
                    MomentumBarManager.momentumEnemyBar.value = x;
                }, (float)MomentumBarManager.MomentumEnemySide, 1f).SetEase(Ease.Linear);
            }
        }
    }
    /// <summary>
    /// Grows the user side's bonus by 10 and clears the enemy's run. For example, three user
    /// baskets in a row add 10, 20 and 30, which reaches 60 and electrifies the side.
    /// </summary>
    public static void WaitForPlayerBarToShow(PlayerController player)
    {
        MomentumBarManager.playerAdditionalMomentum += 10;
        MomentumBarManager.enemyAdditionalMomentum = 0;
        MomentumBarManager.instance.UpdateNewMomentum(MomentumBarManager.playerAdditionalMomentum, player);
    }
    /// <summary>
    /// This mirrors the user-side method: the enemy bonus grows by 10 per basket in a row, and the
    /// user's run is reset.
    /// </summary>
    public static void WaitForEnemyBarToFinishShowing(PlayerController player)
    {
        MomentumBarManager.enemyAdditionalMomentum += 10;
        MomentumBarManager.playerAdditionalMomentum = 0;
        MomentumBarManager.instance.UpdateNewMomentum(MomentumBarManager.enemyAdditionalMomentum, player);
    }
    /// <summary>
    /// The sliders are null-checked, so this works even when they were never found. It returns
    /// momentum, both bonuses and both electrified flags to 0 or false.
    /// </summary>
    public static void ResetAll()
    {
        MomentumBarManager.MomentumPlayerSide = 0;
        if (MomentumBarManager.momentumPlayerBar != null)
        {
            MomentumBarManager.momentumPlayerBar.value = 0f;
        }
        MomentumBarManager.playerAdditionalMomentum = 0;
        MomentumBarManager.MomentumEnemySide = 0;
        if (MomentumBarManager.momentumEnemyBar != null)
        {
            MomentumBarManager.momentumEnemyBar.value = 0f;
        }
        MomentumBarManager.enemyAdditionalMomentum = 0;
        MomentumBarManager.isPlayerElectrifiedMode = false;
        MomentumBarManager.isEnemyElectrifiedMode = false;
    }
    /// <summary>
    /// An electrified scorer earns no momentum. Their basket only checks again whether the mode can
    /// continue.
    /// </summary>
    public static void OnBasketScored(PlayerController player)
    {
        if (player.IsElectrified())
        {
            MomentumBarManager.instance.EvaluateRemainingElectrify(player);
        }
        else
        {
            MomentumBarManager.instance.EarnMomentum(player);
        }
    }
    public static bool IsTeamElectrified(PlayerController player)
    {
        if (player.isUserTeam)
        {
            return MomentumBarManager.isPlayerElectrifiedMode;
        }
        return MomentumBarManager.isEnemyElectrifiedMode;
    }
    /// <summary>
    /// Returns true only if the team is electrified and at least one dunk matches both the player's
    /// area and the side's clamped momentum.
    /// </summary>
    public static bool CanUseElectrifiedDunk(PlayerController player)
    {
        if (!MomentumBarManager.IsTeamElectrified(player))
        {
            return false;
        }
        int currentMomentum = (!player.isUserTeam) ? MomentumBarManager.MomentumEnemySide : MomentumBarManager.MomentumPlayerSide;
        int i = 0;
        int count = MomentumBarManager.instance.electrifiedDunks.Count;
        while (i < count)
        {
            if (MomentumBarManager.instance.electrifiedDunks[i].CanUse(player.playerArea, currentMomentum))
            {
                return true;
            }
            i++;
        }
        return false;
    }
    /// <summary>
    /// Returns the default value (isActive false) when the team is not electrified or no dunk
    /// matches, so callers must check isActive. Otherwise the cost is paid at once: 60 minus a
    /// 30-cost three-point-lane dunk leaves 30. Electrified mode itself is only changed at the next
    /// basket.
    /// </summary>
    public static ElectrifiedDunk UseElectrifiedDunk(PlayerController player)
    {
        ElectrifiedDunk result = default(ElectrifiedDunk);
        if (MomentumBarManager.IsTeamElectrified(player))
        {
            result = MomentumBarManager.instance.GetElectrifiedDunk(player);
            if (result.isActive)
            {
                MomentumBarManager.instance.ConsumeMomentum(player, result.momentumCost);
            }
        }
        return result;
    }
    /// <summary>
    /// The side is chosen by isUserTeam. The matching helper adds the grown bonus to that side.
    /// </summary>
    private void EarnMomentum(PlayerController player)
    {
        if (player.isUserTeam)
        {
            MomentumBarManager.WaitForPlayerBarToShow(player);
        }
        else
        {
            MomentumBarManager.WaitForEnemyBarToFinishShowing(player);
        }
    }
    /// <summary>
    /// Keeps electrified mode only while the remaining momentum covers some dunk. At 0 left after a
    /// 60-cost fast break the mode ends; at 40 left after a 20-cost dunk it stays. Because
    /// CanAffordElectrifiedDunk returns false for a team that is not already electrified, this
    /// method can end the mode but never start it. It then switches this basket's lightning and
    /// this side's dunk icon, and hides the other side's icon.
    /// </summary>
    private void EvaluateRemainingElectrify(PlayerController player)
    {
        if (player.isUserTeam)
        {
            MomentumBarManager.isPlayerElectrifiedMode = MomentumBarManager.instance.CanAffordElectrifiedDunk(player);
            player.basketController.EnableLightning(MomentumBarManager.isPlayerElectrifiedMode);
            BallController.Instance.dunkImage.SetActive(player.CanUseElectrifiedDunk());
            BallController.Instance.dunkImageEnemy.SetActive(false);
        }
        else
        {
            MomentumBarManager.isEnemyElectrifiedMode = MomentumBarManager.instance.CanAffordElectrifiedDunk(player);
            player.basketController.EnableLightning(MomentumBarManager.isEnemyElectrifiedMode);
            BallController.Instance.dunkImageEnemy.SetActive(player.CanUseElectrifiedDunk());
            BallController.Instance.dunkImage.SetActive(false);
        }
    }
    /// <summary>
    /// Unlike CanUseElectrifiedDunk, this ignores the player's area. Any momentum of 20 or more
    /// passes.
    /// </summary>
    private bool CanAffordElectrifiedDunk(PlayerController player)
    {
        if (!MomentumBarManager.IsTeamElectrified(player))
        {
            return false;
        }
        int currentMomentum = (!player.isUserTeam) ? MomentumBarManager.MomentumEnemySide : MomentumBarManager.MomentumPlayerSide;
        int i = 0;
        int count = MomentumBarManager.instance.electrifiedDunks.Count;
        while (i < count)
        {
            if (MomentumBarManager.instance.electrifiedDunks[i].CanAfford(currentMomentum))
            {
                return true;
            }
            i++;
        }
        return false;
    }
    /// <summary>
    /// The slider is set instantly, not tweened. Callers pass only a cost the side could afford, so
    /// the total stays at 0 or above.
    /// </summary>
    private void ConsumeMomentum(PlayerController player, int cost)
    {
        if (player.isUserTeam)
        {
            MomentumBarManager.MomentumPlayerSide -= cost;
            MomentumBarManager.momentumPlayerBar.value = (float)MomentumBarManager.MomentumPlayerSide;
        }
        else
        {
            MomentumBarManager.MomentumEnemySide -= cost;
            MomentumBarManager.momentumEnemyBar.value = (float)MomentumBarManager.MomentumEnemySide;
        }
    }
    /// <summary>
    /// Keeps the last dunk that matches. With the current list, at most one dunk matches a given
    /// area, and the default value is returned when none does.
    /// </summary>
    private ElectrifiedDunk GetElectrifiedDunk(PlayerController player)
    {
        ElectrifiedDunk result = default(ElectrifiedDunk);
        int currentMomentum = (!player.isUserTeam) ? MomentumBarManager.MomentumEnemySide : MomentumBarManager.MomentumPlayerSide;
        int i = 0;
        int count = this.electrifiedDunks.Count;
        while (i < count)
        {
            if (MomentumBarManager.instance.electrifiedDunks[i].CanUse(player.playerArea, currentMomentum))
            {
                result = MomentumBarManager.instance.electrifiedDunks[i];
            }
            i++;
        }
        return result;
    }
}
