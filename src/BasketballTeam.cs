/*
 * Describes one team's display assets and colors plus a per-conference active list. The list is
 * built lazily on first read with one entry per Conference value, all active, and getConference
 * searches it linearly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BasketballTeam {
    public Teams TeamID;
    public string homeJerseyLocation;
    public string awayJerseyLocation;
    public string displayName;
    public string abbrevName;
    public Color homeFontColor;
    public Color awayFontColor;
    public Color homeNameColor;
    public Color awayNameColor;
    public string nameFontLocation;
    public string numberFontLocation;
    public string logoLocation;
    List<ActiveConference> _activeConference;
    public List<ActiveConference> activeConference {
        get {
            // Assigning null makes the next read rebuild the all-active default list.
            if (_activeConference == null) {
                _activeConference = new List<ActiveConference>();

                foreach (int i in Enum.GetValues(typeof(Conference))) {
                    ActiveConference ac = new ActiveConference();
                    ac.conference = (Conference)i;
                    ac.isActive = true;
                    _activeConference.Add(ac);
                }
            }
            return _activeConference;
        }
        set {
            _activeConference = value;
        }
    }

    /// <summary>
    /// Reads through the property, so the defaults exist before the search; returns the first
    /// matching entry or null.
    /// </summary>
    public ActiveConference getConference(Conference conf) {
        for (int i = 0; i < activeConference.Count; i++) {
            ActiveConference c = activeConference[i];
            if (c.conference == conf)
                return c;
        }
        return null;
    }
}
