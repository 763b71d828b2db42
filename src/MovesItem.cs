/*
 * Shop item naming one move by category and id. Every instance reports itself valid.
 */
using UnityEngine;

public enum MoveCategory
{
    Crossover,
    Dunk,
    Shot,
    Layup
}

[System.Serializable]
public class MovesItem : Item
{
    public MoveCategory moveCategory;
    public int moveId;
   
   
    public override bool IsValid()
    {
        return true;
    }
}
