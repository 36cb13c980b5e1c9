using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test for each thing the game does, started where the engine starts it.
public class JobTests : GameTest
{
    static T Child<T>(Transform button, string tag) => button.Cast<Transform>().First(t => t.tag == tag).GetComponent<T>();

    static string[] Stars(Transform button) => Child<Transform>(button, "stars").Cast<Transform>().Select(s => s.GetComponent<Image>().sprite.name).ToArray();

    [Fact]
    public void LevelSelectListsTheLevelsFromTheSave()
    {
        SaveManager.UpdateScore(1, 3, 2);
        Load(0);
        var buttons = All<MenuHandler>()[0].contentPanel.transform.Cast<Transform>().ToList();
        Assert.Equal(6, buttons.Count);
        Assert.Equal("1", Child<Text>(buttons[0], "levelNr").text);
        Assert.Equal("High Score:\n3", Child<Text>(buttons[0], "highScore").text);
        Assert.Equal(new[] { "star", "star", "starnot" }, Stars(buttons[0]));
        Assert.Equal(1f, Child<Text>(buttons[1], "levelNr").color.a);
        Assert.Equal(new[] { "starnot", "starnot", "starnot" }, Stars(buttons[1]));
        Assert.Equal(0.5f, Child<Text>(buttons[2], "levelNr").color.a);
        Assert.Equal(0.5f, Child<Text>(buttons[2], "highScore").color.a);
        Assert.Equal(new[] { "starNothing", "starNothing", "starNothing" }, Stars(buttons[2]));
    }

    [Fact]
    public void MenuShowsLevelsLoadsOnlyPlayableOnesAndQuits()
    {
        Load(0);
        var menu = All<MenuHandler>()[0];
        Assert.False(menu.LevelSelect.activeSelf);
        menu.ToLevelSelect();
        Assert.True(menu.LevelSelect.activeSelf);
        menu.BackToMenu();
        Assert.False(menu.LevelSelect.activeSelf);
        menu.Quit();
        Assert.True(Application.hasQuit);
        menu.Select(2);
        Assert.Equal(0, Scene);
        menu.Select(1);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void ClockCountsDownThenScoresStarsAndOpensTheEndPanelOnce()
    {
        Load(1);
        var game = Tagged<GameManager>("GameManager");
        Wait(0.5f);
        Assert.Equal("0:59", game.timerText.text);
        game.addScore(1);
        game.addScore(1);
        Assert.Equal("2", game.scoreText.text);
        Wait(62f);
        Assert.Equal("0:0", game.timerText.text);
        Assert.Equal(Color.red, game.timerText.color);
        Assert.True(game.endPanel.activeSelf);
        Assert.Equal("2", SaveManager.GetHighScore(1));
        Assert.Equal("1", SaveManager.GetStars(1));
        Assert.Equal(3, Count("sound staradd") + Count("sound wrongStar"));
        game.addScore(1);
        Assert.Equal("2", game.scoreText.text);
    }

    [Fact]
    public void ItemsAreBuiltFromRandomPartsAndGoLiveOneASecond()
    {
        Load(1);
        var queue = Tagged<ObjectAssembly>("AssemblyMachine").spawnQueue;
        Assert.Equal(60, queue.Count);
        Assert.DoesNotContain(queue, i => i.activeSelf);
        Wait(1f);
        Assert.Single(queue, i => i.activeSelf);
        foreach (var item in queue)
        {
            var parts = item.transform.Cast<Transform>().ToList();
            if (item.name == "parentObj_Umbrella")
            {
                Assert.Equal(3, parts.Count);
                Assert.Equal(0.33f, parts[0].GetComponent<SpriteRenderer>().color.a);
                Assert.Equal(parts[1].position.y - 1.6f, parts[2].position.y, 3);
            }
            else
            {
                Assert.StartsWith("key_chain", parts[0].name);
                Assert.InRange(parts.Count, 1, 4);
                for (int key = 1; key < parts.Count; key++)
                {
                    Assert.NotEqual("key_key0(Clone)", parts[key].name);
                    Assert.Equal(90f * (key - 1), parts[key].eulerAngles.z, 2);
                }
            }
        }
    }

    [Fact]
    public void CustomersComeWithTheRequestOfAReservedItemAndWalk()
    {
        Load(1);
        while (All<PersonLogic>().FirstOrDefault()?.exclaim == null) Time.RunFrame(frame);
        var body = All<PersonLogic>()[0].GetComponent<Rigidbody2D>();
        Assert.Equal(0f, body.velocity.x);
        Wait(1.1f);
        Assert.Equal(-1f, body.velocity.x);
        Wait(10f);
        var assembly = Tagged<ObjectAssembly>("AssemblyMachine");
        var requests = All<DropObject>();
        Assert.Equal(5, requests.Count);
        foreach (var request in requests)
        {
            var customer = request.gameObject.GetComponentInParent<PersonLogic>();
            Assert.True(customer.exclaim.activeSelf);
            Assert.False(customer.checkbox.activeSelf || customer.wrongbox.activeSelf);
            Assert.True(request.GetComponent<BoxCollider2D>().isTrigger);
            Assert.Contains(assembly.spawnQueue.Where((item, i) => assembly.spawnReserved[i]), item => Parts(item.transform) == Parts(request));
            Assert.All(request.transform.Cast<Transform>(), part => Assert.True(part.GetComponent<SpriteRenderer>().sortingOrder > 0));
        }
        var tops = All<PersonLogic>().Select(c => c.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(new[] { -10, -11, -12, -13, -14 }, tops);
    }

    [Fact]
    public void DraggingPullsTheItemTowardTheMouse()
    {
        Load(1);
        Wait(1.5f);
        var item = All<DragObject>()[0];
        var body = item.GetComponent<Rigidbody2D>();
        var part = item.transform.GetChild(0).gameObject;
        part.layer = 7;
        Input.mousePosition = new Vector3(1600f, 450f, 0f);
        item.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(10f, body.drag);
        item.gameObject.SendMessage("OnMouseDrag");
        Assert.True(body.velocity.x > 0f);
        Assert.Equal(10f, body.velocity.magnitude, 3);
        item.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(0f, body.drag);
        Assert.Equal(0, part.layer);
    }

    [Fact]
    public void TheRightItemServesTheCustomer()
    {
        Load(1);
        Wait(16f);
        var request = All<DropObject>()[0];
        var customer = request.gameObject.GetComponentInParent<PersonLogic>();
        var item = Matching(request);
        Drop(item, request);
        Assert.Equal("1", Tagged<GameManager>("GameManager").scoreText.text);
        Assert.Equal(1, Count("sound coin"));
        Assert.True(customer.checkbox.activeSelf);
        Assert.False(customer.exclaim.activeSelf);
        Assert.Equal(-3f, customer.GetComponent<Rigidbody2D>().velocity.x);
        Assert.DoesNotContain(request, All<DropObject>());
        Assert.DoesNotContain(item, All<DragObject>());
    }

    [Fact]
    public void TheBeltMovesRenewsItselfBumpsOnceAndDropsParts()
    {
        Load(1);
        var belt = GameObject.FindGameObjectWithTag("belt");
        float x = belt.transform.position.x;
        Time.RunFrame(frame);
        Assert.True(belt.transform.position.x > x);
        x = belt.transform.position.x;
        belt.SendMessage("OnTriggerEnter2D", GameObject.FindGameObjectWithTag("belt_kill").GetComponent<Collider2D>());
        var belts = All<ConveyorBelt>();
        Assert.DoesNotContain(belt.GetComponent<ConveyorBelt>(), belts);
        Assert.Contains(belts, b => b.transform.position.x == x - 3 * belt.transform.localScale.x);

        Wait(1.5f);
        var item = All<DragObject>()[0].gameObject;
        item.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.FindGameObjectWithTag("belt")));
        item.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.FindGameObjectWithTag("belt")));
        Assert.Equal(1, Count("sound bump"));
        var part = item.transform.GetChild(0).gameObject;
        part.SendMessage("OnTriggerStay2D", GameObject.FindGameObjectWithTag("belt_drop").GetComponent<Collider2D>());
        Assert.Equal(7, part.layer);
    }

    [Fact]
    public void EndPanelShowsTheResultAndItsButtonsLoadLevels()
    {
        Load(1);
        var panel = Panel();
        Assert.False(panel.gameObject.activeSelf);
        Wait(62f);
        Assert.Equal("score: 0", panel.scoreText.text);
        Assert.Equal("High Score: 0", panel.highScoreText.text);
        Assert.Equal("tryAgain", panel.result.sprite.name);
        Assert.All(new[] { panel.star1, panel.star2, panel.star3 }, s => Assert.Equal("starnot", s.sprite.name));
        Assert.Equal(3, Count("sound wrongStar"));
        Assert.Equal(0.5f, panel.nextButton.GetComponent<Image>().color.a);
        Assert.False(panel.nextButton.interactable);
        panel.NextLevel();
        Assert.Equal(1, Scene);
        panel.RestartLevel();
        Assert.Equal(1, Scene);
        Assert.Equal(60f, Tagged<GameManager>("GameManager").remainingTime);
    }

    [Fact]
    public void TheBestScoreAndItsStarsAreSavedAndLoaded()
    {
        Assert.Equal("0", SaveManager.GetHighScore(2));
        SaveManager.UpdateScore(2, 4, 2);
        SaveManager.UpdateScore(2, 6, 3);
        SaveManager.Load();
        Assert.Equal("6", SaveManager.GetHighScore(2));
        Assert.Equal("3", SaveManager.GetStars(2));
    }

    [Fact]
    public void SceneryFollowsTheMouseAndFlies()
    {
        Load(0);
        Input.mousePosition = new Vector3(1600f, 900f, 0f);
        Time.RunFrame(frame);
        var background = All<BackgroundParallax>()[0].transform.position;
        Assert.Equal((-0.5f, -0.5f), (background.x, background.y));
        Assert.Equal(10f, All<BallonTest>()[0].GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Assert.Equal(1f, All<tilingMover>()[0].GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void SoundsPlayAtARandomPitchInRange()
    {
        Load(1);
        var sfx = Tagged<SfxManager>("SfxManager");
        sfx.PlaySound(sfx.coin);
        Assert.InRange(sfx.coin.pitch, sfx.lowPitchRange, sfx.highPitchRange);
        Assert.Equal(1, Count("sound coin at pitch"));
    }
}
