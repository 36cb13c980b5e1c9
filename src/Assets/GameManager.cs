/*
 * Counts the level timer down each frame and shows it as minutes and seconds. When the timer
 * reaches zero, it converts the score to stars, saves the result and opens the end panel, only
 * once, because the panel is then active.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public float remainingTime = 10f;
    public int levelNr = 1;
    private int score;
    private int stars;
    public Text timerText;
    public Text scoreText;
    public GameObject endPanel;
    public int oneStarScore;
    public int twoStarScore;
    public int threeStarScore;

    // Update is called once per frame
    void Update()
    {
        remainingTime -= Time.deltaTime;
        // Clamping at zero lets the exact == 0 checks below and in addScore detect that time is
        // up.
        remainingTime = Mathf.Max(0, remainingTime);

        string minutes = Mathf.Floor(remainingTime / 60).ToString();
        string seconds = Mathf.Floor(remainingTime % 60).ToString();
        timerText.text = minutes + ":" + seconds;

        if (remainingTime == 0)
        {
            timerText.color = Color.red;

            if (!endPanel.activeSelf)
            {
                // Thresholds are lower bounds: with 100, 200 and 300, a score of 250 gives two
                // stars.
                if (score < oneStarScore) stars = 0;
                else if (score < twoStarScore) stars = 1;
                else if (score < threeStarScore) stars = 2;
                else stars = 3;

                SaveManager.UpdateScore(levelNr, score, stars);
                endPanel.GetComponent<EndPanel>().ShowEndPanel(levelNr, score, stars);
            }
        }
        
    }
    public void addScore(int toAdd)
    {
        if (remainingTime != 0)
        {
            score += toAdd;
            scoreText.text = score.ToString();
        }
    }
}
