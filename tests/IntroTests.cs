/*
 * Plays scene 0 on a fixed timeline: sign-in is logged between 1.9 and 2.1 s, the logo tilts and
 * then settles level at the origin, the fade is almost clear around 5.7 s, and level 1 has loaded
 * by about 7.7 s with no exception line.
 */
using UnityEngine;
using Xunit;

public class IntroTests : Play
{
    [Fact]
    public void Intro_signs_in_moves_the_logo_fades_and_loads_the_game()
    {
        Start(0);
        var logo = Find("Logo");
        var fade = Find("Fade").GetComponent<tk2dSprite>();
        Driver.Wait(1.9f);
        Assert.DoesNotContain("sign in", Lines);
        Driver.Wait(0.2f);
        Assert.Contains("sign in", Lines);
        Driver.Wait(0.3f);
        Assert.NotEqual(0, logo.transform.localEulerAngles.z);
        Driver.Wait(0.2f);
        // Vectors are compared as strings, so only their printed precision counts.
        Assert.Equal(new Vector3(0, 0, -10).ToString(), logo.transform.position.ToString());
        Driver.Wait(1);
        Assert.Equal(0, logo.transform.localEulerAngles.z);
        Driver.Wait(2.1f);
        Assert.InRange(fade.color.a, 0.01f, 0.2f);
        Assert.Equal(0, Application.loadedLevel);
        Driver.Wait(2);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("load level 1", Lines);
        Assert.DoesNotContain(Lines, l => l.StartsWith("exception"));
    }
}
