/*
 * Snaps a horizontal ScrollRect to one page per team. InitScrollSnap must run before the other
 * members: it records the container's local position at each page's normalized scroll value, jumps
 * to StartingScreen, and hands the teams to the logo component. BeginDrag, OnDrag and DragEnd are
 * public drag hooks. DragEnd picks the nearest recorded position, and Update then eases the
 * container toward it and invokes OnLerpDoneAction on arrival.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;



/// <summary>
/// Paginated snap scroll.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class HorizontalScrollSnap : MonoBehaviour
{
    [Tooltip("the container the screens or pages belong to")]
    public Transform ScreensContainer;
    [Tooltip("how many screens or pages are there within the content")]
    private int screens = 1;
    [Tooltip("which screen or page to start on (starting at 1 for you designers)")]
    public int StartingScreen = 1;

    /// <summary>
    /// Container local positions, one per page in order, captured while each page is shown.
    /// </summary>
    private List<Vector3> _positions;
    private ScrollRect _scroll_rect;
    private Vector3 _lerp_target;
    private bool _lerp;
    private System.Action onDragEndAction;
    private System.Action onDragAction;
    private System.Action onLerpDoneAction;

    public void Awake()
    {
        
    }


    public void InitScrollSnap ( List<BasketballTeam> teams )
    {
        _scroll_rect = gameObject.GetComponent<ScrollRect>();
        _scroll_rect.inertia = false;
        _lerp = false;
        _positions = new List<Vector3>();
        Screens = teams.Count;
        if ( Screens > 0 )
        {
            for ( int i = 0; i < Screens; i++ )
            {
                // Page i of N sits at i/(N-1); with 5 teams page 2 is 0.5. One team sits at 0.
                _scroll_rect.horizontalNormalizedPosition = (float)i / Mathf.Max ( 1, Screens - 1 );
                _positions.Add ( ScreensContainer.localPosition );
            }
        }
        // StartingScreen is one-based, so with 5 screens a StartingScreen of 1 gives position 0
        // and 5 gives 1.
        _scroll_rect.horizontalNormalizedPosition = ( (float)StartingScreen - 1 ) / Mathf.Max ( 1, screens - 1 );
        Debug.Log("horizontal Normalize Pos " + _scroll_rect.horizontalNormalizedPosition);
		
		// The same GameObject must carry a QUAVITIATeamLogo component, or this call throws.
		QUAVITIATeamLogo quavitiaTeamLogo = GetComponent<QUAVITIATeamLogo>();
		quavitiaTeamLogo.InitTeamLogo(teams);
    }

    public void setScreen ( int index )
    {
        // Takes a one-based page: with 5 screens, index 3 maps to 0.5.
        float normalizedScreenIndex = ( (float)index - 1 ) / Mathf.Max ( 1, Screens - 1 );
        _scroll_rect.horizontalNormalizedPosition = normalizedScreenIndex;
    }

    public int getScreenIndex ()
    {
        // Returns a zero-based page, unlike setScreen's argument: position 0.5 with 5 screens
        // rounds to 2.
        int screenIndex = (int)System.Math.Round ( _scroll_rect.horizontalNormalizedPosition * ( screens - 1 ) );
        return screenIndex;
    }

    private void Update ()
    {
        if ( _lerp )
        {
            // Each frame moves 10 * deltaTime of the remaining gap, so the container slows as it
            // nears the target.
            ScreensContainer.localPosition = Vector3.Lerp( ScreensContainer.localPosition, _lerp_target, 10 * Time.deltaTime );
            // Within 0.1 units the snap ends, which invokes the callback once per snap.
            if ( Vector3.Distance ( ScreensContainer.localPosition, _lerp_target ) < 0.1f )
            {
                _lerp = false;

                if( onLerpDoneAction != null )
                {
                    onLerpDoneAction();
                }
            }
        }
    }

    /*
     * DRAG EVENTS
     */
    public void DragEnd ()
    {
        // Snapping only happens while horizontal scrolling is enabled.
        if ( _scroll_rect.horizontal )
        {
            _lerp = true;
            // Targets the recorded page position nearest to where the drag left the container.
            _lerp_target = FindClosestFrom ( ScreensContainer.localPosition, _positions );

            if ( onDragEndAction != null )
            {
                onDragEndAction();
            }
        }
    }

    public void OnDrag ()
    {
        // Cancels any running snap so it does not pull against the user's drag.
        _lerp = false;
    }

    public void BeginDrag ()
    {
        if( onDragAction != null )
        {
            onDragAction();
        }
    }

    private Vector3 FindClosestFrom ( Vector3 start, List<Vector3> positions )
    {
        Vector3 closest = Vector3.zero;
        float distance = float.PositiveInfinity;
        // Scans the recorded page positions; if the list is empty, Vector3.zero is returned.
        foreach ( Vector3 position in _positions )
        {
            if ( Vector3.Distance ( start, position ) < distance )
            {
                distance = Vector3.Distance ( start, position );
                closest = position;
            }
        }
        return closest;
    }

    public int Screens
    {
        get
        {
            return screens;
        }
        set
        {
            screens = value;
        }
    }

    public System.Action OnDragEndAction
    {
        get
        {
            return onDragEndAction;
        }
        set
        {
            onDragEndAction = value;
        }
    }

    public System.Action OnDragAction
    {
        get
        {
            return onDragAction;
        }
        set
        {
            onDragAction = value;
        }
    }

    public System.Action OnLerpDoneAction
    {
        get
        {
            return onLerpDoneAction;
        }
        set
        {
            onLerpDoneAction = value;
        }
    }
}
