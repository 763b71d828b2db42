/*
 * Shows the coin and gem balances in a panel reached through a cached static lookup. Start
 * subscribes to both currencies' change events and paints the current values. OnDestroy
 * unsubscribes and clears the cached reference. Display activates the panel and slides the
 * currency bar in.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserPanel : MonoBehaviour {
	private static UserPanel _instance;

	public GameObject mainPanel;
	public GameObject currencyPanel;
	public Text coinText;
	public Text gemText;

	// backers for coin and gem
	private int coinValue;
	private int gemValue;

	public RectTransform coinShine;
	public RectTransform gemShine;
	private float shineInterval = 10;

	public static UserPanel Instance() {
		// Unity's null check also treats a destroyed panel as missing, so it is looked up again.
		if ( !_instance ) {
			// otherwise, attempt to find object just in case it exists (can happen after refreshes?)
			_instance = FindObjectOfType(typeof(UserPanel)) as UserPanel;
			if ( !_instance )
				BSDebugger.Log("There needs to be one active UserPanel script on a GameObject in your scene.");
		}
		return _instance;
	}

	public static bool Show() {
		if (Instance () != null) {
			Instance ().Display ();
			return true;
		}

		return false;
	}

	public static bool Hide() {
		if (Instance () != null) {
			Instance ().Remove ();
			return true;
		}

		return false;
	}

	private void Start() {
		UserModel.instance.coins.OnValueChanged += OnUpdateCoin;
		UserModel.instance.gems.OnValueChanged += OnUpdateGem;

        OnUpdateCoin();
        OnUpdateGem();

        shineInterval = Random.value * 7 + 7;
    }

	private void Update() {
		// Disables the component after its first frame, so Update runs once.
		this.enabled = false;
	}

	private void PlayShine() {
		PlayShineRect(coinShine);
		PlayShineRect(gemShine);

		shineInterval = Random.value * 7 + 7;
	}

	private void PlayShineRect(RectTransform rect) {
        Go.killAllTweensWithTarget(rect);

        // Kills earlier tweens first, so a new play restarts from 180 units right and slides to
        // 180 left over three seconds.
        rect.anchoredPosition = Vector2.right * 180;
		
		Go.addTween( new Tween( rect, 3f, new TweenConfig().vector2Prop("anchoredPosition", (Vector2.right * -180), false).setEaseType(EaseType.SineOut), null ) );
    }

	public void Display() {
        if (!mainPanel.activeSelf) {
            mainPanel.SetActive(true);

            RectTransform rt = currencyPanel.GetComponent<RectTransform>();
            // setIsFrom runs the tween from 100 units right back to the current position.
            Go.addTween( new Tween( rt, 0.5f, new TweenConfig().vector2Prop("anchoredPosition", Vector2.right * 100, false).setIsFrom().setEaseType(EaseType.SineOut), null ) );
        }
    }

	public void Remove() {
        if (mainPanel != null ) {
            mainPanel.SetActive(false);
        }
    }

	void OnDestroy() {
		UserModel.instance.coins.OnValueChanged -= OnUpdateCoin;
		UserModel.instance.gems.OnValueChanged -= OnUpdateGem;
		_instance = null;
	}

    private void OnUpdateCoin() {
        Debug.Log("OnUpdateCoin!");
        // Pads to seven digits with grouping, e.g. 1500 shows as 0,001,500.
        coinText.text = string.Format( "{0:0,000,000}", UserModel.instance.coins.GetAmount());
	}

	private void OnUpdateGem() {
        Debug.Log("OnUpdateGem!");
        // Pads to four digits, e.g. 12 shows as 0,012.
        gemText.text = string.Format("{0:0,000}", UserModel.instance.gems.GetAmount());
    }
}
