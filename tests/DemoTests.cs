/*
 * Runs the input demo scene and checks that the camera keeps its welcome label until UpArrow is
 * pressed, and that an object bobs on a sine of time.
 */
using UnityEngine;
using Xunit;

public class DemoTests : Play
{
    [Fact]
    public void CameraWaitsWithItsLabelUntilUpArrow()
    {
        Begin(scene: "inputdemo");
        var view = GameObject.Find("camera").transform;
        Assert.Contains("gui: Welcome to this customized input example", Screen);
        Run("key UpArrow", "wait 1");
        Assert.DoesNotContain("gui:", Screen);
        Assert.Equal(2, view.position.z, 1);
        Run("wait 5");
        Assert.Equal(new Vector3(5, 0, 5), view.position);
        Assert.Contains("gui: Welcome", Screen);
    }

    [Fact]
    public void ObjectBobsUpAndDown()
    {
        Begin(scene: "inputdemo");
        var bob = GameObject.Find("upDown").transform;
        Run("wait 1.5");
        Assert.Equal(Mathf.Sin(Time.time), bob.position.y, 2);
        Run("wait 3");
        Assert.Equal(Mathf.Sin(Time.time), bob.position.y, 2);
        // Passes only while Time.time sits where the sine is negative; near 4.5 seconds, sin(4.5)
        // is about -0.98.
        Assert.True(bob.position.y < 0);
    }
}
