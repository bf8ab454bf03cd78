/*
 * Rewards a finished ad by adding 5 HP.
 */
using UnityEngine;

public class UnityAdsButtonRefill : UnityAdsButton
{
    public override void AdsFinished()
    {
        HPBar.hpBarInstance.AddHp(5);
    }
}
