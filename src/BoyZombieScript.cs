using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Sets the Animator "state" parameter to 1 when attacking starts and to 2 on death, and counts
/// this variant's kills.
/// </summary>
public class BoyZombieScript : BaseZombieScript
{
    public Animator newAnimator;
    public override void OnStartingFire()
    {
        newAnimator.SetInteger("state",1);
        base.OnStartingFire();
    }

    public override void playDeathAnimation()
    {
        Constants.kill_count_zombie_02++;
        newAnimator.SetInteger("state",2);
        base.playDeathAnimation();
    }
}
