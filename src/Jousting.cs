public static class Jousting
{
  /// <summary>
  /// Identifier of the online leaderboard that all-time high scores go to.
  /// </summary>
  public const string leaderboard_all_time_high_scores = "YOUR_LEADERBOARD_ID"; // All-Time High Scores
}
