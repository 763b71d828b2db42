/*
 * Pairs one Conference value with a serializable flag marking it active.
 */
using System;

[Serializable]
public class ActiveConference {
    public Conference conference;
    public bool isActive;
}
