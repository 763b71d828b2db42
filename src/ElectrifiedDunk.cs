/// <summary>
/// Describes one electrified dunk: the player areas it may start from, its score modifier and its
/// momentum cost. Initialize fills the fields, sets isActive and returns the struct, so a default
/// value (isActive false) can mean that no dunk was found. CanUse needs an allowed area and enough
/// momentum, while CanAfford checks only the momentum.
/// </summary>
public struct ElectrifiedDunk
{
    public PlayerArea[] requiredAreas;
    public int scoreModifier;
    public int momentumCost;
    public bool isActive;
    public ElectrifiedDunk Initialize(PlayerArea[] _requiredAreas, int _scoreModifier, int _momentumCost)
    {
        this.requiredAreas = _requiredAreas;
        this.scoreModifier = _scoreModifier;
        this.momentumCost = _momentumCost;
        this.isActive = true;
        return this;
    }
    public bool CanUse(PlayerArea playerArea, int currentMomentum)
    {
        return this.requiredAreas.Exist(playerArea) && this.CanAfford(currentMomentum);
    }
    public bool CanAfford(int currentMomentum)
    {
        return currentMomentum >= this.momentumCost;
    }
}
