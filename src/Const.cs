public class Const
{
    // The payout factor of each airline level, from level 1.
    public static readonly float[] AIRLINE_INCREASE_PERCENT = { 1f, 1.2f, 1.5f, 2f, 2.5f };

    // Rubies for each level up.
    public const int LEVEL_UP_BONUS = 5;
}
