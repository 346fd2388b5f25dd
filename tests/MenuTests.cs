/*
 * Covers the start screen of level 1 and the ways out of it: the pulsing play prompt, which menu
 * buttons and run HUD parts show, Play starting the run, Back reloading a run or opening the
 * pop-up with its rate, market and quit taps, the Facebook button, and the Polish distance label.
 * Taps and presses are made at fixed points where those buttons sit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Run
{
    [Fact]
    public void Start_screen_shows_the_menu_and_hides_the_run()
    {
        Start(1);
        var gui = GUIManager.instance;
        var prompt = new List<float>();
        // Samples the prompt's alpha every 0.1 s for 2.4 s; it must go above 0.9 and down to 0 or
        // below within that window.
        for (int i = 0; i < 24; i++)
        {
            Driver.Wait(0.1f);
            prompt.Add(gui.playSprite.color.a);
        }
        Assert.Contains(prompt, a => a > 0.9f);
        Assert.Contains(prompt, a => a <= 0);
        foreach (var name in new[] { "Title", "PlayButton", "TableButton", "AchievementsButton", "FacebookButton" }) Assert.True(Shows(Find(name)));
        Assert.Equal(1, gui.GuiSprites[0].color.a);
        Assert.Equal(0, gui.DistanceText.color.a);
        Assert.Equal(0, gui.CoinsText.color.a);
        Assert.Equal(0, gui.magazineSprite.color.a);
        Assert.Equal(0, gui.LifeBarUp.color.a);
        Assert.False(Shows(Find("PauseButton")));
        Assert.False(Shows(Find("Hand")));
        Assert.Equal(0, MyPlayer.instance.PlayerAnimator.GetInteger("State"));
        Assert.Equal(0, Find("Background1").transform.position.x);
    }

    [Fact]
    public void Play_starts_the_run()
    {
        Start(1);
        Driver.Wait(1);
        var play = Find("PlayButton");
        // While held, Play has its collider off and a scale other than 1; the release starts the
        // run, resets the distance text and hides the side buttons.
        Driver.Press(0, 0.3f);
        Assert.False(play.GetComponent<Collider>().enabled);
        Assert.NotEqual(1, play.transform.localScale.x);
        Driver.Release();
        var gui = GUIManager.instance;
        Assert.Equal("Distance: 0m", gui.DistanceText.text);
        foreach (var name in new[] { "TableButton", "AchievementsButton", "FacebookButton" }) Assert.False(Shows(Find(name)));
        // One second later the HUD has faded in, the magazine is 240 × 60, the life bar is 100 ×
        // 2.97 = 297 wide, and the tap that pressed Play fired no pistol shot.
        Driver.Wait(1);
        Assert.Equal(1, play.transform.localScale.x);
        foreach (var a in new[] { gui.DistanceText.color.a, gui.CoinsText.color.a, gui.CoinGUI.color.a, gui.magazineSprite.color.a, gui.LifeBarUp.color.a })
            Assert.InRange(a, 0.95f, 1);
        Assert.Equal(new Vector2(240, 60).ToString(), gui.magazineSprite.dimensions.ToString());
        Assert.Equal(297, gui.LifeBarUp.dimensions.x);
        Assert.True(Shows(Find("PauseButton")));
        Assert.Equal("Distance: 2m", gui.DistanceText.text);
        Assert.True(EnemiesManager.instance.SpawnEnable);
        Assert.True(Shows(Find("Hand")));
        Assert.Equal(2, MyPlayer.instance.PlayerAnimator.GetInteger("State"));
        Assert.DoesNotContain(Lines, l => l.StartsWith("sound Pistol") || l.StartsWith("exception"));
    }

    [Fact]
    public void Back_key_reloads_a_run_and_opens_the_pop_up_on_the_start_screen()
    {
        StartRun();
        Driver.Wait(2);
        var game = GameManager.instance;
        // Back during a run reloads level 1: the old GameManager is destroyed, so it tests false,
        // and a new instance replaces it.
        Driver.Back();
        Assert.Contains("load level 1", Lines);
        Assert.False(game);
        Assert.True(GameManager.instance);
        Driver.Wait(1);
        Assert.Equal(0, GUIManager.instance.DistanceText.color.a);

        var curtain = Find("CrossAdCurtain");
        // A second Back on the start screen opens the pop-up; taps on Play's spot and at (3, -3.1)
        // neither start control nor open anything, and (2.5, -2) closes the pop-up.
        Driver.Back();
        Assert.True(CrossAd.instance.enabledCrossAd);
        Assert.True(Shows(curtain));
        Driver.Tap(0, 0.3f);
        Driver.Tap(3, -3.1f);
        Assert.False(MyPlayer.instance.m_controled);
        Assert.DoesNotContain(Lines, l => l.StartsWith("open"));
        Assert.True(Shows(Find("RateButton")));
        Driver.Tap(2.5f, -2);
        Assert.False(Shows(curtain));
        Assert.False(Shows(Find("RateButton")));
        Driver.Back();
        // After reopening, these two taps open two different market pages, and (-2.5, -2) quits.
        Driver.Tap(2.5f, 1);
        Driver.Tap(-2.5f, 1);
        Assert.Equal(2, Lines.Where(l => l.StartsWith("open market://details?id=")).Distinct().Count());
        Driver.Tap(-2.5f, -2);
        Assert.Contains("quit", Lines);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Facebook_button_opens_the_page_and_punches()
    {
        Start(1);
        var button = Find("FacebookButton");
        // The tap logs the page opening and punches the button's scale, which is back to 1 within
        // a second.
        Driver.Tap(3, -2.5f);
        Assert.Contains("open https://www.facebook.com/pages/ExampleStudio/1000000000000001", Lines);
        Assert.NotEqual(1, button.transform.localScale.x);
        Driver.Wait(1);
        Assert.Equal(1, button.transform.localScale.x);
    }

    [Fact]
    public void Polish_reads_the_distance_as_dystans()
    {
        Start(1);
        // Set before the tap that starts the run, so the distance label built afterwards is in
        // Polish.
        GameManager.instance.lng = SystemLanguage.Polish;
        Driver.Wait(1);
        Driver.Tap(0, 0.3f);
        Driver.Wait(1);
        Assert.Equal("Dystans: 2m", GUIManager.instance.DistanceText.text);
    }
}
