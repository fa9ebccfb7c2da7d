using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes through the stand-in's host part; the stand-ins' state is static.
public class GameTests
{
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Scenes.Register();
        GameControl.inAnimation = false;
    }

    private int Count(string line) => output.ToString().Split('\n').Count(printed => printed == line);

    private static GameObject Find(string name) => Player.Objects.First(o => o.name == name);

    private static bool Selected(string button) => Find(button).GetComponent<Animator>().GetBool("selected");

    private static bool FaceUp(MainToken card) => card.spriteRenderer.sprite != card.back;

    private static void Click(MainToken card) => card.gameObject.SendMessage("OnMouseDown");

    private static void Load(int scene)
    {
        Player.Load(scene);
        Player.Wait(0.01f);
    }

    private static IGrouping<int, MainToken>[] StartGame(int pairs)
    {
        DifficultySet.difficulty = pairs;
        Load(3);
        return Player.Objects.Select(o => o.GetComponent<MainToken>()).Where(card => card != null).GroupBy(card => card.faceIndex).ToArray();
    }

    private static void Press(string axis, float value)
    {
        Player.Axes[axis] = value;
        Player.Wait(0.5f);
        Player.Axes[axis] = 0;
        Player.Wait(0.01f);
    }

    [Fact]
    public void NormalGameIsPlayedToTheEnd()
    {
        var pairs = StartGame(8);
        Assert.Equal(16, pairs.SelectMany(pair => pair).Count(card => !FaceUp(card)));
        Assert.Equal(9, Camera.main.orthographicSize);
        Assert.Equal(new Vector3(6, -6, -10), Camera.main.transform.position);
        Assert.Equal(1, Count("pd float total_de_pares 8"));
        Array.ForEach(pairs[0].ToArray(), Click);
        Assert.All(pairs[0], card => Assert.True(card.matched && FaceUp(card)));
        Assert.True(Find("Heart0").activeSelf && Find("Crow0").activeSelf && !Find("Heart1").activeSelf);
        Assert.Equal(1, Count("pd float pares_feitos 1"));
        Assert.Equal(1, Count("pd bang card-2-correct"));
        Assert.False(Find("WinText").activeSelf);
        Array.ForEach(pairs.Skip(1).SelectMany(pair => pair).ToArray(), Click);
        Assert.True(Find("WinText").activeSelf);
        Player.Wait(2.9f);
        Assert.Equal(0, Count("scene 5 End"));
        Player.Wait(0.2f);
        Assert.Equal(1, Count("scene 5 End"));
    }

    [Fact]
    public void UnlikeCardsTurnBackAfterOneSecondAndClicksWaitMeanwhile()
    {
        var pairs = StartGame(8);
        Click(pairs[0].First());
        Click(pairs[1].First());
        Click(pairs[2].First());
        Assert.False(FaceUp(pairs[2].First()));
        Player.Wait(0.9f);
        Assert.True(FaceUp(pairs[0].First()) && FaceUp(pairs[1].First()));
        Player.Wait(0.2f);
        Assert.False(FaceUp(pairs[0].First()) || FaceUp(pairs[1].First()));
    }

    [Fact]
    public void FaceUpCardClickedAgainTurnsBackAndFreesItsSlotButMatchedCardsStay()
    {
        var pairs = StartGame(8);
        Click(pairs[0].First());
        Click(pairs[0].First());
        Assert.False(FaceUp(pairs[0].First()));
        Array.ForEach(pairs[1].ToArray(), Click);
        Assert.All(pairs[1], card => Assert.True(card.matched));
        Click(pairs[1].First());
        Assert.True(FaceUp(pairs[1].First()));
    }

    [Fact]
    public void HardGivesThirtySixCardsAndATreeForEachPair()
    {
        var pairs = StartGame(18);
        Assert.Equal(36, pairs.SelectMany(pair => pair).Count());
        Assert.Equal(13, Camera.main.orthographicSize);
        Array.ForEach(pairs.SelectMany(pair => pair).ToArray(), Click);
        Assert.All(Enumerable.Range(0, 18), i => Assert.True(Find("Tree" + i).activeSelf));
        Assert.False(Find("Heart0").activeSelf);
    }

    [Theory]
    [InlineData("Normal", 8, "scene 3 Game")]
    [InlineData("Hard", 18, "scene 3 Game")]
    [InlineData("Back", 0, "scene 0 Menu")]
    public void DifficultyButtonsSetThePairsAndLoadTheirScene(string button, int pairs, string scene)
    {
        DifficultySet.difficulty = 0;
        Load(1);
        Find(button).SendMessage(button);
        Player.Wait(0.01f);
        Assert.Equal(pairs, DifficultySet.difficulty);
        Assert.Equal(1, Count("pd bang click"));
        Assert.Equal(1, Count(scene));
    }

    [Fact]
    public void MenuKeysStepOncePerPressWrapAndHoverSelects()
    {
        Load(1);
        Press("Vertical", -1);
        Assert.True(Selected("Hard") && !Selected("Normal"));
        Press("Vertical", -1);
        Press("Vertical", -1);
        Assert.True(Selected("Normal"));
        Press("Vertical", 1);
        Assert.True(Selected("Back"));
        Find("DifficultMenuButtonController").SendMessage("MouseEnter", 1);
        Player.Wait(0.01f);
        Assert.True(Selected("Hard"));
    }

    [Fact]
    public void MainMenuAnimationPlaysItsSound()
    {
        Load(0);
        Find("Play").SendMessage("PlaySound", new AudioClip { name = "select" });
        Assert.Equal(1, Count("sound select"));
    }

    [Fact]
    public void ReleasingSubmitSilencesTheNextAnimationSoundOnce()
    {
        var clip = new AudioClip { name = "select" };
        Load(1);
        Press("Submit", 1);
        Find("Normal").SendMessage("PlaySound", clip);
        Find("Normal").SendMessage("PlaySound", clip);
        Assert.Equal(1, Count("sound select"));
        Load(0);
        Find("Play").GetComponent<AnimatorFunctions>().disableOnce = true;
        Find("Play").SendMessage("PlaySound", clip);
        Find("Play").SendMessage("PlaySound", clip);
        Assert.Equal(2, Count("sound select"));
    }

    [Fact]
    public void AudioControllerTurnsTheMenuMusicOn()
    {
        Load(0);
        Assert.Equal(1, Count("pd float menu-music_on-off 1"));
    }

    [Fact]
    public void CreditsBackLoadsTheMenu()
    {
        Load(2);
        Find("Back").SendMessage("Voltar");
        Player.Wait(0.01f);
        Assert.Equal(1, Count("scene 0 Menu"));
    }

    [Fact]
    public void GifShowsTheFrameOfTheTime()
    {
        Player.frame = 0;
        Load(5);
        Player.Wait(0.24f);
        Assert.Equal("frame2", Find("GIF").GetComponent<RawImage>().texture.name);
        Player.Wait(0.1f);
        Assert.Equal("frame0", Find("GIF").GetComponent<RawImage>().texture.name);
    }
}
