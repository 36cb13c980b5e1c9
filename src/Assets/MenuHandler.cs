/*
 * Builds the level-select screen at start: each child button of contentPanel is numbered from 1 in
 * order and filled with its saved high score and stars, then the level-select panel is hidden
 * until ToLevelSelect shows it. A level is playable when it is level 1 or the level before it has
 * at least one saved star. Unplayable levels are drawn faded, and Select will not load them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuHandler : MonoBehaviour
{
    public GameObject contentPanel;
    public Sprite starnot;
    public Sprite starNothing;
    public Sprite star;
    public GameObject LevelSelect;

    // Start is called before the first frame update
    void Start()
    {
        int levelNr = 1;
        foreach (Transform child in contentPanel.transform)
        {
            LoadButton(child.gameObject.GetComponent<Button>(), levelNr);
            levelNr++;
        }

        LevelSelect.SetActive(false);
    }

    /// <summary>
    /// Children are recognised by tag, so a child without one of the three tags is left as it is.
    /// </summary>
    void LoadButton(Button button, int levelNr)
    {
        foreach (Transform child in button.transform)
        {
            if (child.gameObject.tag == "levelNr")
            {
                Text text = child.gameObject.GetComponent<Text>();
                text.text = levelNr.ToString();
                if (!isPlayable(levelNr))
                {
                    Color alphaTemp = text.color;
                    alphaTemp.a = 0.5f;
                    text.color = alphaTemp;
                }

            }
            else if (child.gameObject.tag == "highScore")
            {
                Text text = child.gameObject.GetComponent<Text>();
                text.text = "High Score:\n" + SaveManager.GetHighScore(levelNr);
                if (!isPlayable(levelNr))
                {
                    Color alphaTemp = text.color;
                    alphaTemp.a = 0.5f;
                    text.color = alphaTemp;
                }
            }
            else if (child.gameObject.tag == "stars")
            {
                LoadStars(child.gameObject, levelNr);
            }
        }
    }
    void LoadStars(GameObject stars, int levelNr)
    {
        // Saved stars come back as a string and are parsed. With up to three stars the container
        // needs three children. With 2 stars, children 0 and 1 get the filled sprite and child 2
        // gets starnot, or starNothing if the level is locked.
        int starNr = int.Parse(SaveManager.GetStars(levelNr));
        for (int i = 0; i < starNr; i++)
        {
            stars.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = star;
        }
        for (int i = starNr; i < 3; i++)
        {
            Image renderer = stars.transform.GetChild(i).gameObject.GetComponent<Image>();
            if (isPlayable(levelNr))
            {
                renderer.sprite = starnot;
            }
            else
            {
                renderer.sprite = starNothing;
            }

        }
    }
    bool isPlayable(int levelNr)
    {
        if (levelNr == 1 || int.Parse(SaveManager.GetStars(levelNr - 1)) > 0) return true;
        else return false;
    }
    public void Select(int level)
    {
        // Levels are expected at the build indices right after the menu, so level 2 chosen from a
        // menu at index 0 loads index 2.
        if (isPlayable(level))
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + level);
    }

    public void BackToMenu()
    {
        LevelSelect.SetActive(false);
    }

    public void ToLevelSelect()
    {
        LevelSelect.SetActive(true);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
