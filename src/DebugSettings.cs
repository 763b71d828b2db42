/*
 * Plain holder of debug on/off flags and per-move integer modifiers, with no behaviour.
 */
using UnityEngine;

public class DebugSettings
{
    public bool isBeckMode;
    public bool offTimer;
    public bool offElectrify;
    public bool offEnemyDefense;

    public int dunkModifier;
    public int crossoverModifier;
    public int dribbleModifier;
    public int shotModifier;
    public int layupModifier;
    public int tauntModifier;
}
