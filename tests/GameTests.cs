// One short test a job, through the example's scenes and its step lines. Every test starts from a clean
// engine, and the tests of this one class run one at a time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static readonly Color grey = new Color(0.21f, 0.21f, 0.21f);

    /// <summary>
    /// xUnit makes a new instance for each test, so the engine and the main menu are rebuilt before
    /// every test.
    /// </summary>
    public GameTests()
    {
        Program.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Step(line);
        }
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    [Fact]
    public void MenuWrapsAtBothEndsAndLightsOnlyTheChosenOption()
    {
        var options = Find<MenuManager>().options;
        // From the first option, UpArrow wraps to the last and S wraps back to the first. W then
        // wraps up to Salir, and Return chooses it, which quits.
        Play("UpArrow");
        Assert.Equal(new[] { grey, grey, Color.white }, options.Select(o => o.color));
        Play("S");
        Assert.Equal(new[] { Color.white, grey, grey }, options.Select(o => o.color));
        Play("W", "Return");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuStartDestroysALeftoverGameManager()
    {
        // Its own Awake keeps this extra GameManager through loads, so the test passes only if
        // starting the game leaves one live GameManager, the new scene's instance.
        var old = new GameObject("GameManager").AddComponent<GameManager>();
        Play("Return");
        Assert.Equal("SampleScene", Engine.scene);
        Assert.NotSame(old, GameManager.instance);
        Assert.Same(GameManager.instance, Find<GameManager>());
    }

    [Fact]
    public void CreditsGoBackOnAnyKey()
    {
        // DownArrow picks Creditos and Space chooses it; the empty step gives one more frame
        // before the scene is checked.
        Play("DownArrow", "Space", "");
        Assert.Equal("Creditos", Engine.scene);
        Play("D");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void MusicStartsAnotherClipWhenNothingPlays()
    {
        var src = Find<Music>().GetComponent<AudioSource>();
        // 46 seconds outlasts both clips (30 and 45 s), so isPlaying is still true only if another
        // clip was started.
        Play("");
        Assert.True(src.isPlaying);
        Play("46");
        Assert.True(src.isPlaying);
    }

    [Fact]
    public void PlayerWalksFacesAndStopsAtTheLimits()
    {
        // At speed 5, one second of D moves 5 units. With A and D held together it still goes
        // right, to 10, and half a second of A brings it to 7.5 facing left. The ends hold it at
        // -20 and 110, and a step with no key makes it Idle.
        Play("Return", "D 1");
        var player = Find<PlayerController>();
        Assert.Equal(5, player.transform.position.x, 2);
        Assert.Equal("Walk", player.GetComponent<Animator>().state);
        Play("A D 1");
        Assert.Equal(10, player.transform.position.x, 2);
        Play("A 0.5");
        Assert.Equal(7.5, player.transform.position.x, 2);
        Assert.True(player.transform.localScale.x < 0);
        Play("A 10");
        Assert.Equal(-20, player.transform.position.x);
        Play("D 30", "");
        Assert.Equal(110, player.transform.position.x);
        Assert.True(player.transform.localScale.x > 0);
        Assert.Equal("Idle", player.GetComponent<Animator>().state);
    }

    [Fact]
    public void PlayerStopsAtOnceAndMovesAgainAfterAFifthOfASecond()
    {
        Play("Return");
        var player = Find<PlayerController>();
        player.playerSetMove(false);
        player.playerSetMove(true);
        // 0.15 s of D after the stop leaves it at 0; 0.1 s more makes 0.25 s, past a fifth of a
        // second, so it moves.
        Play("D 0.15");
        Assert.Equal(0, player.transform.position.x);
        Play("D 0.1");
        Assert.True(player.transform.position.x > 0);
    }

    [Fact]
    public void QuitPromptHidesAfterItsTimeAndEscapeWhileItShowsQuits()
    {
        Play("Return", "Escape");
        var prompt = Find<PressEsc>().pressGUI;
        Assert.True(prompt.activeInHierarchy);
        // With waitTimer 2, the prompt still shows at 1.9 s and is gone by 2.1 s. Escape while it
        // is hidden only shows it again, and the next Escape quits.
        Play("1.9");
        Assert.True(prompt.activeInHierarchy);
        Play("0.2");
        Assert.False(prompt.activeInHierarchy);
        Play("Escape");
        Assert.False(Engine.quit);
        Play("Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TransitionFadesInThenOutAndChangesAtOnceToTheBar()
    {
        Play("Return");
        var panel = Find<SceneTransition>();
        // The panel starts nearly opaque and is clear by 1.1 s. The one-second transition then
        // stops the player, and the Bar loads between 0.9 s and 1.1 s.
        Assert.True(panel.GetComponent<UnityEngine.UI.Image>().color.a > 0.95f);
        Play("1.1");
        Assert.True(panel.GetComponent<UnityEngine.UI.Image>().color.a <= 0);
        panel.startTransition(1f, false, false);
        Assert.False(Find<PlayerController>().playerCanMove());
        Play("0.9");
        Assert.Equal("SampleScene", Engine.scene);
        Play("0.2");
        Assert.Equal("Bar", Engine.scene);
    }

    [Fact]
    public void KnifeGameGoesUpAndDownTheGapsThreeLapsAndWins()
    {
        Play("Return", "2");
        var game = Find<KnifeGame>();
        Assert.Equal(1.5, game.knife.transform.position.y, 1);
        Assert.Equal("Z", game.KeyText.text);
        var order = new List<int>();
        // Each round reads the gap, presses its key and waits 0.4 s. A start at gap 0 plus three
        // laps of ten gives 31 presses.
        for (int i = 0; i < 31; i++)
        {
            order.Add(game.currentGap);
            Play(game.keys[game.currentGap].ToString(), "0.4");
        }
        int[] lap = { 1, 2, 3, 4, 5, 4, 3, 2, 1, 0 };
        Assert.Equal(new[] { 0 }.Concat(lap).Concat(lap).Concat(lap), order);
        Assert.Equal("Final", game.mano.state);
        // After Final the key text empties. The scene changes only after more than 8.5 s, and the
        // kept GameManager reaches the alley holding 2, the won state.
        Play("1.1");
        Assert.Equal("", game.KeyText.text);
        Play("8.5");
        Assert.Equal("SampleScene", Engine.scene);
        Play("0.6");
        Assert.Equal("Callejon", Engine.scene);
        Assert.Same(GameManager.instance, Find<GameManager>());
        Assert.Equal(2, GameManager.instance.estadoZado);
    }

    [Fact]
    public void KnifeGameWrongKeyBleedsShakesAndWaitsForTheHand()
    {
        // Z and X are right for gaps 0 and 1, but Z at gap 2, whose key is C, is wrong: the hand
        // closes, the gap returns to 0 and a stain sits on the second finger.
        Play("Return", "1.1", "Z", "0.4", "X", "0.4", "Z");
        var game = Find<KnifeGame>();
        Assert.Equal("CierraMano", game.mano.state);
        Assert.Equal(0, game.currentGap);
        Assert.Same(game.fingers[1], game.bloodStains.Single().transform.parent);
        Play("");
        Assert.NotEqual(new Vector3(0, 0, -10), Find<CameraShake>().transform.position);
        // Z, the right key for gap 0, does not move the gap while the hand is closed. AbreMano
        // hides the stain; once it ends the stain shows and Z reaches gap 1.
        Play("0.5", "Z", "0.6");
        Assert.Equal(0, game.currentGap);
        Assert.Equal("AbreMano", game.mano.state);
        Assert.False(game.bloodStains[0].activeInHierarchy);
        Play("1", "Z");
        Assert.True(game.bloodStains[0].activeInHierarchy);
        Assert.Equal(1, game.currentGap);
    }

    [Fact]
    public void KnifeGameTimeoutResetsToTheFirstGap()
    {
        // Z reaches gap 1, which still holds 2.1 s later. After 0.3 s more it times out: the hand
        // closes, the gap resets to 0 and the restart clip is set.
        Play("Return", "1.1", "Z", "0.4", "1.7");
        var game = Find<KnifeGame>();
        Assert.Equal(1, game.currentGap);
        Play("0.3");
        Assert.Equal(0, game.currentGap);
        Assert.Equal("CierraMano", game.mano.state);
        Assert.Equal(game.restart, game.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void KnifeSpriteStepsAfterTwoAndSixStainsAndStainsStopAtTwenty()
    {
        Play("Return", "1.1");
        var game = Find<KnifeGame>();
        var sprites = new List<Sprite>();
        // X is wrong at gap 0 every time. The sprite after each miss is clean once, dirty four
        // times, then red, and 21 misses leave only 20 stains.
        for (int i = 0; i < 21; i++)
        {
            Play("X", "1.1");
            sprites.Add(game.knife.GetComponent<SpriteRenderer>().sprite);
        }
        Assert.Equal(new[] { 0, 1, 1, 1, 1, 2 }.Select(i => game.knifes[i]), sprites.Take(6));
        Assert.Equal(20, game.bloodStains.Count);
    }

    [Fact]
    public void CameraShakesAroundWhereItStoodAndIsSetBack()
    {
        Play("Return");
        var camera = Find<CameraShake>();
        // A negative magnitude shakes by its size. The second shake starts mid-shake and keeps the
        // first resting place, so the camera ends at (0, 0, -10).
        camera.ShakeCamera(1f, -1f);
        Play("0.5");
        Vector3 moved = camera.transform.position - new Vector3(0, 0, -10);
        Assert.True(moved.x != 0 && Mathf.Abs(moved.x) <= 1 && Mathf.Abs(moved.y) <= 1);
        camera.ShakeCamera(1f, -1f);
        Play("1.1");
        Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
    }
}
