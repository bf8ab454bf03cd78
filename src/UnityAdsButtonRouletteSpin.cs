/*
 * Rewards a finished ad with a roulette spin.
 */
using UnityEngine;

public class UnityAdsButtonRouletteSpin : UnityAdsButton
{
    public override void AdsFinished()
    {
        Roulette.instance.SpinButton();

    }
}
