/*
 * Animates the game-over tally and credits the run's coins. On GameOver the handler adds the
 * session coins to the saved balance and records the final score. StartScoreCalculator then begins
 * a per-frame animation: score and coins count up to the session totals, pause, and then the coins
 * drain into totalCoins while score gains scoreWeight points per coin. When the coins run out,
 * each value is snapped to its exact final figure.
 */
using UnityEngine;

public class ScoreCalculator : MonoBehaviour
{
    /// <summary>
    /// Pause between the count-up and the drain; StartScoreCalculator sets it to 1.
    /// </summary>
    private float timeGap = 0.5f;
    private bool updateScore;
    private int scoreWeight;
    public float score;
    public float coins;
    /// <summary>
    /// False while counting up, true while the coins drain into totalCoins.
    /// </summary>
    private bool reverse;
    public float totalCoins;
    private int initialCoins;
    private int creditedCoins;

	/// <summary>
	/// Each rate is a session total divided by 2, so each leg takes about two seconds whatever the
	/// totals are. Example with SESSION_SCORE 4000, SESSION_COINS 200 and scoreWeight 10: score and
	/// coins climb to 4000 and 200, then after the pause the 200 coins drain while score climbs by
	/// 2000 to 6000.
	/// </summary>
	private void Update()
	{
        if (!updateScore)
            return;

        if (!reverse)
        {
            if ((double)score < PlayerSessionData.SESSION_SCORE)
            {
                score = score + PlayerSessionData.SESSION_SCORE * Time.deltaTime / 2f;
            }
            else
            {
                score = PlayerSessionData.SESSION_SCORE;
            }

            if ((double)coins < PlayerSessionData.SESSION_COINS)
            {
                coins = coins + PlayerSessionData.SESSION_COINS * Time.deltaTime / 2f;
            }
            else
            {
                coins = PlayerSessionData.SESSION_COINS;
                // The pause counts down only once coins have reached their total, so its timing
                // follows the coin leg, not the score leg.
                if (timeGap > 0)
                {
                    timeGap -= Time.deltaTime;
                }
                else reverse = true;
            }
         }
         else if (coins > 0)
         {
             coins = coins - PlayerSessionData.SESSION_COINS * Time.deltaTime / 2f;
             totalCoins = totalCoins + PlayerSessionData.SESSION_COINS * Time.deltaTime / 2f;
             score = score + scoreWeight * PlayerSessionData.SESSION_COINS * Time.deltaTime / 2f;
         }
         else
         {
             // The per-frame steps can overshoot, so the end state is set exactly: score 4000 + 10
             // * 200 = 6000 in the example, and totalCoins the starting balance plus 200.
             coins = 0;
             score = PlayerSessionData.SESSION_SCORE + scoreWeight * PlayerSessionData.SESSION_COINS;
             totalCoins = initialCoins + PlayerSessionData.SESSION_COINS;
             updateScore = false;
         }
	}

    /// <summary>
    /// Registered here and removed in OnDestroy, so a destroyed calculator stops receiving
    /// GameOver.
    /// </summary>
    private void Awake()
    {
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameOver, GameOverActivated);
    }

    /// <summary>
    /// Coins are credited here, less those credited at this ride's GameOver before a continue, so
    /// StartScoreCalculator subtracts SESSION_COINS to show the balance
    /// from before the run. That only works if this handler ran first, and it is also the only
    /// place scoreWeight is set.
    /// </summary>
    private void GameOverActivated()
    {
        scoreWeight = 10;
        PlayerDataFile.Coins += PlayerSessionData.SESSION_COINS - creditedCoins;
        // Example: 200 coins are credited at the first GameOver; after a continue the run reaches
        // 350 coins, and the next GameOver adds only 150.
        creditedCoins = PlayerSessionData.SESSION_COINS;
        int finalScore = PlayerSessionData.SESSION_SCORE + scoreWeight * PlayerSessionData.SESSION_COINS;
        PlayerDataFile.HighScore = finalScore;
        AndroidInterface.UpdateDistanceLeaderBoard(finalScore);

        // Each achievement is checked against the session flag and then saved to the player file;
        // both thresholds compare the score including the coin bonus.
        if(!PlayerSessionData.IsMillionareUnlocked && finalScore >= 1000000)
        {
            PlayerDataFile.IsMillionareUnlocked = true;
            AndroidInterface.UnlockAchievement(AndroidInterface.MillionareID);
        }

        if(!PlayerSessionData.IsAmOnFireUnlocked && finalScore >= 5000000)
        {
            PlayerDataFile.IsIamOnFireUnlocked = true;
            AndroidInterface.UnlockAchievement(AndroidInterface.IamOnFireID);
        }
    }

    private void OnDestroy()
    {
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameOver, GameOverActivated);
    }

    public void StartScoreCalculator()
    {
        // Ignored while an animation is running, so repeated calls do not restart it.
        if(!updateScore)
        {
            timeGap = 1;
            updateScore = true;
            totalCoins = PlayerDataFile.Coins - PlayerSessionData.SESSION_COINS;
            initialCoins = PlayerDataFile.Coins - PlayerSessionData.SESSION_COINS;
        }
    }
}
