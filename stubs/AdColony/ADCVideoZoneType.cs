// Stand-in for the AdColony sample code (AdColony): the kind of a video zone, named by the game's ADCVideoZone.
public enum ADCVideoZoneType { None, Interstitial, V4VC }
