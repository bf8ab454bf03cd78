/*
 * Rewards a finished ad by exploding the blocks.
 */
using UnityEngine;

public class UnityAdsButtonStorm : UnityAdsButton
{
    public override void AdsFinished()
    {
        BlockCreator.instance.ExplodeBlocks();
    }
}
