using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on, each a path that no job test takes.
public class RuleTests : GameTest
{
    [Fact]
    public void MenuLoadsALevelAfterAStarInTheOneBefore()
    {
        // One star in level 1 is what lets the menu open level 2.
        SaveManager.UpdateScore(1, 1, 1);
        Load(0);
        All<MenuHandler>()[0].Select(2);
        Assert.Equal(2, Scene);
    }

    /// <summary>
    /// Stars begin at scores 1, 3 and 5, and each case tests a threshold or the score just above
    /// it.
    /// </summary>
    [Theory]
    [InlineData(0, "0")]
    [InlineData(1, "1")]
    [InlineData(2, "1")]
    [InlineData(3, "2")]
    [InlineData(4, "2")]
    [InlineData(5, "3")]
    public void StarsStartAtEachThreshold(int score, string stars)
    {
        Load(1);
        Tagged<GameManager>("GameManager").addScore(score);
        // By 61 seconds the level has ended and its stars have been saved.
        Wait(61f);
        Assert.Equal(stars, SaveManager.GetStars(1));
    }

    [Fact]
    public void ReserveItemHandsEachComingItemOutOnceAndNeverWaitsForAFreeOne()
    {
        Load(1);
        var assembly = Tagged<ObjectAssembly>("AssemblyMachine");
        Assert.Equal(5, Reserve(assembly, 5).Distinct().Count()); // one more than the window of four coming items
        Wait(57.5f);
        Assert.DoesNotContain(Reserve(assembly, 3), item => item.activeSelf); // only items 58 and 59 are still to come
    }

    static List<GameObject> Reserve(ObjectAssembly assembly, int customers)
    {
        // The calls run on a worker task with a five-second limit, so a ReserveItem that blocks
        // waiting for a free item fails the test instead of hanging it.
        var reserving = Task.Run(() => Enumerable.Range(0, customers).Select(_ => assembly.ReserveItem()).ToList());
        Assert.True(reserving.Wait(TimeSpan.FromSeconds(5)), "ReserveItem never returns");
        return reserving.Result;
    }

    // Serves a request with the item and tells whether the customer was turned away with a cross and -1.
    bool TurnedAway(DropObject request, Component item)
    {
        var customer = request.gameObject.GetComponentInParent<PersonLogic>();
        Drop(item, request);
        // The customer walks off at -3 on x, and the request leaves the scene.
        return customer.wrongbox.activeSelf && !customer.checkbox.activeSelf && customer.GetComponent<Rigidbody2D>().velocity.x == -3f
            && Tagged<GameManager>("GameManager").scoreText.text == "-1" && Count("sound wrongitem") == 1 && !All<DropObject>().Contains(request);
    }

    [Fact]
    public void AnItemWithAnotherNumberOfPartsIsWrong()
    {
        Load(1);
        Wait(16f);
        var request = All<DropObject>()[0];
        Assert.True(TurnedAway(request, All<DragObject>().First(i => i.transform.childCount != request.transform.childCount)));
    }

    [Fact]
    public void AnItemSharingOnlySomePartsIsWrong()
    {
        Load(1);
        Wait(16f);
        var request = All<DropObject>().First(r => r.transform.childCount > 1);
        var item = Matching(request);
        // Skip(1) keeps the first part's name and the child count, so the item matches the request
        // in size but not in every part.
        foreach (var part in item.transform.Cast<Transform>().Skip(1)) part.name = "other part";
        Assert.True(TurnedAway(request, item));
    }

    [Fact]
    public void DroppingOnTheSecondOfTwoAlikeRequestsServesThatCustomer()
    {
        Load(1);
        Wait(16f);
        var requests = All<DropObject>();
        // Picks a request whose name another request shares; served and other differ only by
        // position.
        var first = requests.First(r => requests.Count(o => o.name == r.name) > 1);
        var second = requests.Last(r => r.name == first.name);
        var served = second.gameObject.GetComponentInParent<PersonLogic>();
        var other = first.gameObject.GetComponentInParent<PersonLogic>();
        Drop(Matching(second), second);
        Assert.True(served.checkbox.activeSelf);
        Assert.True(other.exclaim.activeSelf);
        Assert.False(other.checkbox.activeSelf || other.wrongbox.activeSelf);
    }

    [Theory]
    [InlineData(0, "tryAgain")]
    [InlineData(1, "wellDone")]
    [InlineData(2, "wellDone")]
    [InlineData(3, "perfect")]
    public void TheResultSpriteFollowsTheStars(int stars, string sprite)
    {
        Load(1);
        var panel = Panel();
        panel.ShowEndPanel(1, 0, stars);
        Assert.Equal(sprite, panel.result.sprite.name);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(6, 6)]
    public void NextLevelLoadsTheNextLevelBelowTheLast(int level, int loaded)
    {
        Load(level);
        var panel = Panel();
        panel.ShowEndPanel(level, 1, 1);
        panel.NextLevel();
        Assert.Equal(loaded, Scene);
    }

    [Fact]
    public void BackToMenuLandsOnTheMenu()
    {
        Load(3);
        var panel = Panel();
        panel.ShowEndPanel(3, 0, 0);
        panel.BackToMenu();
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void ALowerScoreKeepsTheBest()
    {
        SaveManager.UpdateScore(1, 5, 3);
        // Neither the lower score nor the fewer stars overwrite the saved best.
        SaveManager.UpdateScore(1, 2, 1);
        Assert.Equal("5", SaveManager.GetHighScore(1));
        Assert.Equal("3", SaveManager.GetStars(1));
    }

    [Fact]
    public void AnUnreadableSaveGivesZeros()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "scores.ser"), "not json");
        SaveManager.Load();
        Assert.Equal("0", SaveManager.GetHighScore(1));
        Assert.Equal("0", SaveManager.GetStars(1));
    }
}
