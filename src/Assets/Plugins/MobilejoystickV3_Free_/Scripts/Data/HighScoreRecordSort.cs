/// <summary>
/// Two sort settings for high-score records: the single option ByScore (0), and a direction,
/// Increase 0 or Decrease 1.
/// </summary>
public enum HighScoreRecordSortOption
{
    ByScore
}

public enum HighScoreRecordSortDirection
{
    Increase,
    Decrease
}
