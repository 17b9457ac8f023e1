/*
 * Counts big-zombie kills, then runs the shared death handling.
 */
using UnityEngine;

public class BigZombieScript : BaseZombieScript 
{
    public override void playDeathAnimation()
    {
        Constants.kill_count_zombie_01++;
        base.playDeathAnimation();
    }
}
