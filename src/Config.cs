/*
 * Serializable tuning values, defaulting to one rewarded video and a 10 percent price increase.
 */
using System;

[Serializable]
public class Config
{
    public int rewardedVideoAmount = 1;
    public float priceIncreasePercent = 10;
}
