/*
 * Speaks two scores one after the other through MasterAudio: first scoreA, then the "to" clip,
 * then ScoreB. The steps are chained by SoundFinished callbacks: DictateScore hooks its callback
 * to the last clip it plays, FirstScoreDone plays "to" and hooks StartNextVoice, and that speaks
 * ScoreB ending in SecondScoreDone. Calling Speak, or setting play from the inspector, starts the
 * chain.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ScoreVoice : MonoBehaviour
{

    public int scoreA;
    public int ScoreB;

    public bool play;

    public BSGameManager gameManager;

    [SerializeField]
    float delay = 0.45f;
    [SerializeField]
    float delayPlusOnes = 0.1f;


    void Update()
    {
        if (play)
        {
            play = false;
            DictateScore(scoreA, FirstScoreDone);
        }
    }

    public void Speak(int scoreA, int scoreB)
    {
        this.scoreA = scoreA;
        this.ScoreB = scoreB;
        DictateScore(this.scoreA, FirstScoreDone);
    }

    /// <summary>
    /// Splits a score into a hundreds clip, then one clip for 10–19 or a tens clip plus a ones
    /// clip. Clips are scheduled with a growing delay, and the callback goes on the last one. For
    /// 54: "num50" plays at once, then "num4" at 0.45 + 0.1 = 0.55 s with the callback. A negative
    /// score plays nothing, so the callback never fires.
    /// </summary>
    void DictateScore(int score, SoundGroupVariation.SoundFinishedEventHandler callback)
    {
        int val = score;
        int first = 0;
        int second = 0;
        int third = 0;

        string firstAudio = string.Empty;
        string secondAudio = string.Empty;
        string thrAudio = string.Empty;
        string oneAudio = string.Empty;
        float nextDelay = 0;

        // Zero has its own clip, because the digit branches below play nothing when val is 0.
        if (val == 0)
        {
            MasterAudio.PlaySound("num0").ActingVariation.SoundFinished += callback;
            return;
        }

        // "num100" is played once whatever the hundreds digit is. The callback is attached only
        // when no tens or ones follow.
        if (val >= 100)
        {
            first = val / 100;//1
            val -= (first * 100);//54

            firstAudio = "num100";
            if (val == 0)
            {
                MasterAudio.PlaySound(firstAudio).ActingVariation.SoundFinished += callback;
            } else
            {
                MasterAudio.PlaySound(firstAudio);
            }
            nextDelay += delay;
        }

        // Ten to nineteen each have a single clip, so they skip the tens and ones split.
        if (val < 20 && val > 9)
        {
            oneAudio = "num" + val;
            BSDebugger.Log(val);
            MasterAudio.PlaySound(oneAudio, 1, null, nextDelay).ActingVariation.SoundFinished += callback;
            nextDelay += delay;
        }else
        {
            if (val >= 20)
            {
                second = val / 10;//5
                val -= (second * 10);//4

                secondAudio = "num" + (second * 10);
                if (val == 0)
                {
                    MasterAudio.PlaySound(secondAudio, 1, null, nextDelay).ActingVariation.SoundFinished += callback;
                }
                else
                {
                    MasterAudio.PlaySound(secondAudio, 1, null, nextDelay);
                    nextDelay += delay + delayPlusOnes;
                }
            }


            // Reached with the units left after removing tens, or with a score of 1–9 directly.
            if (val <= 9 && val > 0)
            {
                thrAudio = "num" + val;
                MasterAudio.PlaySound(thrAudio, 1, null, nextDelay).ActingVariation.SoundFinished += callback;
                nextDelay += delay;
            }
        }
    }

    void FirstScoreDone()
    {
        BSDebugger.Log("Done");
        MasterAudio.PlaySound("to").ActingVariation.SoundFinished += StartNextVoice;
    }

    void StartNextVoice()
    {
        DictateScore(ScoreB, SecondScoreDone);
    }

    void SecondScoreDone()
    {

    }
}
