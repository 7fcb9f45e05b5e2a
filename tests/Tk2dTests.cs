/*
 * Checks the 2D Toolkit UI clock and touch wrapper directly, outside a level. tk2dUITime must be
 * initialised before Update, and each Update reads the frame the host has just run.
 */
using UnityEngine;
using Xunit;

/// <summary>2D Toolkit's UI time and touch record.</summary>
public class Tk2dTests : GameTest
{
    [Fact]
    public void UITimeUndoesTimeScaleAndCapsPausedTime()
    {
        tk2dUITime.Init();
        Time.timeScale = 0.5f;
        // At time scale 0.5 the UI delta is still the real 0.02 s frame.
        Host.Frame(0.02f);
        tk2dUITime.Update();
        Assert.Equal(0.02f, tk2dUITime.deltaTime, 4);

        Time.timeScale = 0;
        Host.Frame(0.03f);
        tk2dUITime.Update();
        // While paused the real delta is used, but a 1 s frame is capped at 1/15 s, about 0.067.
        Assert.Equal(0.03f, tk2dUITime.deltaTime, 4);
        Host.Frame(1f);
        tk2dUITime.Update();
        Assert.Equal(1f / 15f, tk2dUITime.deltaTime, 4);
    }

    [Fact]
    public void UITouchCopiesATouch()
    {
        var touch = new tk2dUITouch(new Touch { phase = TouchPhase.Moved, fingerId = 3, position = new Vector2(1, 2), deltaPosition = new Vector2(0.5f, 0), deltaTime = 0.25f });
        Assert.Equal(3, touch.fingerId);
        // ToString joins phase, finger id, position, delta position and delta time with commas.
        Assert.Equal("Moved,3,(1.0, 2.0),(0.5, 0.0),0.25", touch.ToString());
    }
}
