/*
 * Drives the end-of-level panel, which hides itself at start until GameManager calls ShowEndPanel
 * with the level, score and star count. That call fills in the texts, picks a result sprite,
 * reveals the three stars one after another with sounds, and locks the next button on zero stars.
 * The stored level number and stars are then used by the buttons to load the menu, the next level
 * or the same level again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndPanel : MonoBehaviour
{
    public Image star1;
    public Image star2;
    public Image star3;
    public Sprite starnot;
    public Sprite star;
    public Button nextButton;
    public Image result;
    public Sprite tryAgainSprite;
    public Sprite wellDoneSprite;
    public Sprite perfectSprite;
    public Text scoreText;
    public Text highScoreText;
    private int levelNr;
    private int stars;
    private float starDelay = 0.5f;
    SfxManager TheSfxManager;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
        TheSfxManager = GameObject.FindGameObjectWithTag("SfxManager").GetComponent<SfxManager>();
    }

    /// <summary>
    /// Waits the given delay, then swaps in the filled star sprite and plays the star sound;
    /// StarMissed does the same with the empty sprite and the miss sound.
    /// </summary>
    System.Collections.IEnumerator StarAchieved(Image renderer, float delay)
    {
        yield return new WaitForSeconds(delay);
        renderer.sprite = star;
        TheSfxManager.PlaySound(TheSfxManager.staradd);
    }
    System.Collections.IEnumerator StarMissed(Image renderer, float delay)
    {
        yield return new WaitForSeconds(delay);
        renderer.sprite = starnot;
        TheSfxManager.PlaySound(TheSfxManager.wrongStar);
    }
    /// <summary>
    /// Staggers the three stars at one, two and three times starDelay, so with 0.5 they appear at
    /// 0.5, 1.0 and 1.5 seconds; with two stars the first two fill and the third shows as missed.
    /// </summary>
    void ShowStars()
    {
        if (stars >= 1) StartCoroutine(StarAchieved(star1, starDelay));
        else StartCoroutine(StarMissed(star1, starDelay));
        if (stars >= 2) StartCoroutine(StarAchieved(star2, starDelay * 2));
        else StartCoroutine(StarMissed(star2, starDelay * 2));
        if (stars >= 3) StartCoroutine(StarAchieved(star3, starDelay * 3));
        else StartCoroutine(StarMissed(star3, starDelay * 3));
    }

    public void ShowEndPanel(int levelN, int score, int starNr)
    {
        // The panel is activated first because ShowStars starts coroutines, and those cannot run
        // on an inactive GameObject.
        gameObject.SetActive(true);
        levelNr = levelN;
        stars = starNr;


        scoreText.text = "score: " + score.ToString();
        highScoreText.text = "High Score: " + SaveManager.GetHighScore(levelNr);
        // Zero stars shows the try-again sprite, one or two the well-done sprite, and three the
        // perfect sprite.
        if (stars < 1)
        {
            result.sprite = tryAgainSprite;
        }
        else if(stars < 3)
        {
            result.sprite = wellDoneSprite;
        }
        else
        {
            result.sprite = perfectSprite;
        }

            ShowStars();

        Image renderer = nextButton.GetComponent<Image>();
        if (stars < 1)
        {
            SetAlpha(renderer, 0.5f);
            nextButton.interactable = false;
        }
    }
    void SetAlpha(Image image, float alpha)
    {
        Color alphaTemp = image.color;
        alphaTemp.a = alpha;
        image.color = alphaTemp;
    }

    public void BackToMenu()
    {
        // Expects the menu to sit levelNr build indices before the current level, so level 3 at
        // index 3 returns to index 0.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - levelNr);
    }
    public void NextLevel()
    {
        if(stars > 0 && levelNr < SaveManager.nOfLevels)
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void RestartLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
