/*
 * Plain rating sets: PlayerStat holds the eight ratings that BasketPlayer also carries, and
 * DefaultStatConfig stores one such set per court position.
 */
using UnityEngine;

[System.Serializable]
public class DefaultStatConfig : ScriptableObject
{
    public PlayerStat center;
    public PlayerStat powerForward;
    public PlayerStat smallForward;
    public PlayerStat shootingGuard;
    public PlayerStat pointGuard;
}

[System.Serializable]
public class PlayerStat
{
	public float speed;
	public float dunk;
	public float threePoints;
	public float pass;
	public float dribble;
	public float steal;
	public float block;
	public float rebound;

}
