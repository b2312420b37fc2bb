/// <summary>
/// The best score and rated flag saved to PlayerPrefs, plus a score.
/// </summary>
public class PlayerData {
	public int score;
	public int bestScores;
	public bool isRateUs;
}
