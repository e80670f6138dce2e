/*
 * Keeps coin and ruby balances in preferences under balance_ plus the enum name, such as
 * balance_Coin. It notifies listeners after every change.
 */
using System;

public class CurrencyController
{
    public enum CurrencyType
    {
        Coin = 0,
        Ruby = 2
    }

    // Enough for the two level 1 planes that the guide asks for: 50, then 55.
    const float START_COINS = 105;

    /// <summary>
    /// Starts with an empty handler so it can be invoked with no listener.
    /// </summary>
    public static Action onBalanceChanged = delegate { };

    public static float GetBalance(CurrencyType type)
    {
        // Coins read 105 until the first write; rubies read 0.
        return CPlayerPrefs.GetFloat("balance_" + type, type == CurrencyType.Coin ? START_COINS : 0);
    }

    public static void CreditBalance(CurrencyType type, float value)
    {
        CPlayerPrefs.SetFloat("balance_" + type, GetBalance(type) + value);
        onBalanceChanged();
    }

    public static void DebitBalance(CurrencyType type, int value)
    {
        CreditBalance(type, -value);
    }
}
