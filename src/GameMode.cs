/// <summary>
/// Chooses between quick play and campaign; Profile keeps the current mode in memory.
/// </summary>
public enum GameMode
{
    QuickPlay,
    Campaign
}
