/// <summary>
/// A Dialog with nothing of its own; ShowDialog stays the base no-op.
/// </summary>
public class ExchangeSpeedDialog : Dialog
{
}
