/*
 * Holds Animator parameter hashes for a player, together with per-category pools of move IDs that
 * the user has not locked. EvaluateUnlockedMoves builds the six pools from the user model's locked
 * moves, and does so only once per instance. The Get...Id methods then pick a random ID from a
 * pool, so they need that evaluation to have run first, or the lists are null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PlayerAnimatorHash
{
    /// <summary>
    /// This is the highest ID in each category. IDs run from 1 up to this value inclusive, so dunks
    /// have 36 candidates before any locks.
    /// </summary>
    public int maxDunkId = 36;
    public int maxCrossoverId = 4;
    public int maxDribbleId = 6;
    public int maxShotId = 5;
    public int maxLayupId = 6;
    public int maxTauntId = 24;
    /// <summary>
    /// The hashes are computed once when the instance is built, so calls to Animator can pass ints
    /// instead of strings.
    /// </summary>
    public int Idle = Animator.StringToHash("Idle");
    public int jumper_jump = Animator.StringToHash("jumper_jump");
    public int rebound_fall = Animator.StringToHash("rebound_fall");
    public int rebound_jump = Animator.StringToHash("rebound_jump");
    public int block = Animator.StringToHash("block");
    public int jump_reach = Animator.StringToHash("jump_reach");
    public int dunk_hang = Animator.StringToHash("dunk_hang");
    public int dunk_slam = Animator.StringToHash("dunk_slam");
    public int slam_id = Animator.StringToHash("slam_id");
    public int dunk_launch = Animator.StringToHash("dunk_launch");
    public int dunk_id = Animator.StringToHash("dunk_id");
    public int shot_release = Animator.StringToHash("shot_release");
    public int shot_launch = Animator.StringToHash("shot_launch");
    public int steal = Animator.StringToHash("steal");
    public int passing = Animator.StringToHash("passing");
    public int pass_id = Animator.StringToHash("pass_id");
    public int win_taunt = Animator.StringToHash("win_taunt");
    public int win_taunt_id = Animator.StringToHash("win_taunt_id");
    public int layup_launch = Animator.StringToHash("layup_launch");
    public int layup_id = Animator.StringToHash("layup_id");
    public int knockback_fall = Animator.StringToHash("knockback_fall");
    public int knockback = Animator.StringToHash("knockback");
    public int push = Animator.StringToHash("push");
    public int crossover = Animator.StringToHash("crossover");
    public int crossover_id = Animator.StringToHash("crossover_id");
    public int isMirror = Animator.StringToHash("isMirror");
    public int pump_fake = Animator.StringToHash("pump_fake");
    public int AxisY = Animator.StringToHash("AxisY");
    public int speed = Animator.StringToHash("speed");
    public int stance = Animator.StringToHash("stance");
    public int sidespeed = Animator.StringToHash("sidespeed");
    public int forwardspeed = Animator.StringToHash("forwardspeed");
    public int ball_handle = Animator.StringToHash("ball_handle");
    public int grounded = Animator.StringToHash("grounded");
    public int has_ball = Animator.StringToHash("has_ball");
    public int running = Animator.StringToHash("running");
    public int ballZ = Animator.StringToHash("ballZ");
    public int ballY = Animator.StringToHash("ballY");
    public int ballX = Animator.StringToHash("ballX");
    public int dribble_id = Animator.StringToHash("dribble_id");
    public int shot_id = Animator.StringToHash("shot_id");
    /// <summary>
    /// These lists stay null until EvaluateUnlockedMoves fills them.
    /// </summary>
    public List<int> unlockedDunks;
    public List<int> unlockedCrossovers;
    public List<int> unlockedDribbles;
    public List<int> unlockedShots;
    public List<int> unlockedLayups;
    public List<int> unlockedTaunts;
    /// <summary>
    /// Once this is true, later evaluations return at once and keep the first pools, even if the
    /// locked moves change. Setting it to false makes the next call rebuild the pools.
    /// </summary>
    public bool isLocksEvaluated;
    public void EvaluateUnlockedMoves()
    {
        if (this.isLocksEvaluated)
        {
            return;
        }
        // Locked moves are matched by category and moveId, so a locked ID leaves the other
        // categories' pools as they are.
        List<MovesItem> lockedMoves = UserModel.instance.GetLockedMovesItems();
        this.unlockedDunks = this.EvaluateUnlockedMove(lockedMoves, this.maxDunkId, MoveCategory.Dunk);
        this.unlockedCrossovers = this.EvaluateUnlockedMove(lockedMoves, this.maxCrossoverId, MoveCategory.Crossover);
        this.unlockedDribbles = this.EvaluateUnlockedMove(lockedMoves, this.maxDribbleId, MoveCategory.Dribble);
        this.unlockedShots = this.EvaluateUnlockedMove(lockedMoves, this.maxShotId, MoveCategory.Jumpshot);
        this.unlockedLayups = this.EvaluateUnlockedMove(lockedMoves, this.maxLayupId, MoveCategory.Layup);
        this.unlockedTaunts = this.EvaluateUnlockedMove(lockedMoves, this.maxTauntId, MoveCategory.Taunt);
        this.isLocksEvaluated = true;
    }
    /// <summary>
    /// Keeps each ID from 1 to max that no locked entry of this category matches. For example, max
    /// 4 with crossover 2 locked gives [1, 3, 4]. The work is max times the number of locked
    /// entries.
    /// </summary>
    private List<int> EvaluateUnlockedMove(List<MovesItem> lockedMoves, int max, MoveCategory moveCategory)
    {
        List<int> unlockedIds = new List<int>();
        // The bound max + 1 makes max itself a candidate.
        for (int i = 1; i < max + 1; i++)
        {
            bool isLocked = false;
            for (int j = 0; j < lockedMoves.Count; j++)
            {
                if (i == lockedMoves[j].moveId && lockedMoves[j].moveCategory == moveCategory)
                {
                    isLocked = true;
                    break;
                }
            }
            if (!isLocked)
            {
                unlockedIds.Add(i);
            }
        }
        return unlockedIds;
    }
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so any index from 0 to Count - 1
    /// can come out. An empty pool yields index 0, which is out of range.
    /// </summary>
    public int GetDunkId()
    {
        return this.unlockedDunks[UnityEngine.Random.Range(0, this.unlockedDunks.Count)];
    }
    public int GetCrossoverId()
    {
        return this.unlockedCrossovers[UnityEngine.Random.Range(0, this.unlockedCrossovers.Count)];
    }
    public int GetDribbleId()
    {
        return this.unlockedDribbles[UnityEngine.Random.Range(0, this.unlockedDribbles.Count)];
    }
    public int GetShotId()
    {
        return this.unlockedShots[UnityEngine.Random.Range(0, this.unlockedShots.Count)];
    }
    public int GetLayupId()
    {
        return this.unlockedLayups[UnityEngine.Random.Range(0, this.unlockedLayups.Count)];
    }
    public int GetTauntId()
    {
        return this.unlockedTaunts[UnityEngine.Random.Range(0, this.unlockedTaunts.Count)];
    }
}
