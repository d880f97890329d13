/*
 * Tests Widgets and Toast against the UnityEngine stub. Input puts one synthetic mouse or key
 * event in Event.current before a control is called. Frame redirects Console.Out to capture what
 * draw calls print under a Repaint event. Each widget takes the area and a y cursor by ref and
 * moves the cursor down, so a test sets y back to 0 before reusing a row at the same coordinates.
 */
using System;
using System.IO;
using System.Threading;
using LethalCompanyMod;
using UnityEngine;
using Xunit;

// Widgets and Toast keep static state, so every test lives in this one class and runs one at a time.
public class WidgetTests
{
    /// <summary>
    /// At 212 px wide, a row's label spans 208 px starting at x 2, as HeaderSpacerInfo expects.
    /// </summary>
    private static readonly Rect Area = new Rect(0f, 0f, 212f, 400f);

    /// <summary>
    /// xUnit builds a new instance for each test, so every test runs this first and finds the
    /// styles already created.
    /// </summary>
    public WidgetTests() => Theme.Ensure();

    private static void Input(EventType type, float x, float y, char c = '\0')
        => Event.current = new Event { type = type, mousePosition = new Vector2(x, y), character = c };

    // Runs one Repaint frame and returns what the stand-in printed.
    private static string Frame(Action draw)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        // The stub prints only during Repaint, and with Repaint no control sees a press or a key.
        Event.current = new Event { type = EventType.Repaint };
        // The finally restores Console.Out even when draw throws, such as a failed Assert inside
        // it.
        try { draw(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    [Fact]
    public void ToastsQueueAndDrawTopRight()
    {
        Toast.Show("shown", Color.white);
        Toast.Toggle("Fly", true);
        Toast.Toggle("Fly", false);
        Toast.Info("info");
        string screen = Frame(Toast.Draw);
        // Toggle toasts use a fixed prefix for on and off, followed by two spaces and the name.
        foreach (string text in new[] { "shown", "启用:  Fly", "禁用:  Fly", "info" }) Assert.Contains("\"" + text + "\"", screen);
        // The stub's screen is 1920 wide, so a 300-wide box at x 1600 ends at 1900, 20 px from the
        // right edge.
        Assert.Contains("DrawTexture (1600, 24, 300, 34)", screen);
    }

    [Fact]
    public void ToastRules()
    {
        for (int i = 1; i <= 7; i++) Toast.Show("t" + i, Color.white);
        // With a 0.01 s lifetime, "gone" has expired after the 30 ms sleep.
        Toast.Show("gone", Color.white, 0.01f);
        Thread.Sleep(30);
        Color tint = new Color(0.5f, 0.5f, 0.5f);
        // A non-white tint shows that Draw restores the caller's GUI.color rather than resetting
        // it to white.
        GUI.color = tint;
        Color text = Theme.RowLabel.normal.textColor;
        string screen = Frame(Toast.Draw);
        // "gone" pushed t1 and t2 out, then expired: t3..t7 remain.
        Assert.DoesNotContain("\"t2\"", screen);
        Assert.DoesNotContain("\"gone\"", screen);
        Assert.Contains("\"t3\"", screen);
        // Splitting on "Label" gives one more piece than there are labels, so this expects exactly
        // five toast labels.
        Assert.Equal(5, screen.Split("Label").Length - 1);
        Assert.Equal(tint, GUI.color);
        Assert.Equal(text, Theme.RowLabel.normal.textColor);
        // GUI.color is shared static state, so it is reset for the tests that follow.
        GUI.color = Color.white;
    }

    [Fact]
    public void HeaderSpacerInfo()
    {
        float y = 0f;
        string screen = Frame(() =>
        {
            Widgets.Header(Area, ref y, "Section");
            Widgets.Spacer(ref y);
            Widgets.Info(Area, ref y, "note");
        });
        // The header text is expected in upper case.
        Assert.Contains("\"SECTION\"", screen);
        Assert.Contains("Label (2, 34, 208, 20) \"note\"", screen);
        // Header, Spacer and Info together move the cursor from 0 to 56.
        Assert.Equal(56f, y);
    }

    [Fact]
    public void ToggleFlipsOnPressInItsRow()
    {
        float y = 0f;
        Input(EventType.MouseDown, 200f, 30f);
        Assert.True(Widgets.Toggle(Area, ref y, "On", false));
        y = 0f;
        // Both presses fall in the row vertically; only the one at x 200 flips it, so the hit zone
        // is on the right side.
        Input(EventType.MouseDown, 10f, 33f);
        Assert.False(Widgets.Toggle(Area, ref y, "On", false));
    }

    // Track: x 4..204, y 22..28; the hit area spans y 13..37.
    [Fact]
    public void SliderFollowsDragAfterPress()
    {
        float y = 0f;
        // x 104 is the middle of the 4..204 track: (104 − 4) / 200 = 0.5, which is 5 on a 0..10
        // range.
        Input(EventType.MouseDown, 104f, 25f);
        Assert.Equal(5f, Widgets.Slider(Area, ref y, "S", 0f, 0f, 10f));
        y = 0f;
        // A drag without a press would be ignored; the earlier press made "S" active, and (54 − 4)
        // / 200 = 0.25 gives 2.5.
        Input(EventType.MouseDrag, 54f, 25f);
        Assert.Equal(2.5f, Widgets.Slider(Area, ref y, "S", 5f, 0f, 10f));
        // The release ends the drag so that no slider stays active for the next test.
        Input(EventType.MouseUp, 54f, 25f);
        Widgets.Slider(Area, ref y, "S", 2.5f, 0f, 10f);
    }

    [Fact]
    public void SliderRules()
    {
        float y = 0f;
        Input(EventType.MouseDown, 54f, 25f);
        Widgets.Slider(Area, ref y, "S", 0f, 0f, 10f);
        // The press is used: a button under the same point drawn after the slider stays unpressed.
        Assert.False(GUI.Button(new Rect(0f, 0f, 212f, 40f), "b", Theme.Button));
        Input(EventType.MouseDrag, 900f, 300f);
        // The drag belongs to "S", so a slider with another label returns its own value unchanged,
        // even though it is drawn lower down.
        Assert.Equal(0f, Widgets.Slider(Area, ref y, "Other", 0f, 0f, 10f));
        // A drag far outside the track still moves the active slider and clamps it to the maximum.
        Assert.Equal(10f, Widgets.Slider(Area, ref y, "S", 2.5f, 0f, 10f));
        Input(EventType.MouseDrag, -50f, 25f);
        Assert.Equal(0f, Widgets.Slider(Area, ref y, "S", 10f, 0f, 10f));
        Input(EventType.MouseUp, -50f, 25f);
        Widgets.Slider(Area, ref y, "S", 0f, 0f, 10f);
        // After the release, a drag inside the track no longer moves the slider.
        Input(EventType.MouseDrag, 104f, 25f);
        Assert.Equal(0f, Widgets.Slider(Area, ref y, "S", 0f, 0f, 10f));
    }

    [Fact]
    public void ButtonsReportThePressedOne()
    {
        float y = 0f;
        Input(EventType.MouseDown, 10f, 10f);
        Assert.True(Widgets.Button(Area, ref y, "Go"));
        y = 0f;
        Input(EventType.MouseDown, 10f, 10f);
        Assert.Equal(0, Widgets.Button2(Area, ref y, "A", "B"));
        y = 0f;
        Input(EventType.MouseDown, 200f, 10f);
        Assert.Equal(1, Widgets.Button2(Area, ref y, "A", "B"));
        y = 0f;
        // x 106 is the exact middle of the 212-wide row, so a gap between the two buttons gives
        // -1.
        Input(EventType.MouseDown, 106f, 10f);
        Assert.Equal(-1, Widgets.Button2(Area, ref y, "A", "B"));
    }

    [Fact]
    public void TextRowAppendsTypedCharacter()
    {
        float y = 0f;
        Input(EventType.KeyDown, 100f, 10f, 'b');
        // x 100 falls inside the text field, which is what lets the key reach it.
        Assert.Equal("ab", Widgets.TextRow(Area, ref y, "Name", "a"));
    }

    [Fact]
    public void TextRowRules()
    {
        float y = 0f;
        // Run inside a Repaint frame so no key is appended; null comes back as an empty string.
        Frame(() => Assert.Equal("", Widgets.TextRow(Area, ref y, "Name", null)));
        Input(EventType.KeyDown, 100f, 10f, 'd');
        // With maxLength 3, "abc" plus 'd' becomes "abcd", which is then cut back to "abc".
        Assert.Equal("abc", Widgets.TextRow(Area, ref y, "Name", "abc", 3));
    }

    [Fact]
    public void SelectorMovesAndShowsOneBased()
    {
        float y = 0f;
        Input(EventType.MouseDown, 200f, 10f);
        int index = Widgets.Selector(Area, ref y, "P", 0, 3);
        Assert.Equal(1, index);
        // The label shows the index one-based after three spaces: index 1 of 3 shows as "(2/3)".
        Assert.Contains("\"P   (2/3)\"", Frame(() => Widgets.Selector(Area, ref y, "P", index, 3)));
        y = 0f;
        Input(EventType.MouseDown, 10f, 10f);
        Assert.Equal(0, Widgets.Selector(Area, ref y, "P", 1, 3));
    }

    [Fact]
    public void SelectorWrapsAndHandlesNoItems()
    {
        float y = 0f;
        Input(EventType.MouseDown, 10f, 10f);
        // The left half steps backwards, so index 0 wraps to 2; the next case wraps 2 forward to
        // 0.
        Assert.Equal(2, Widgets.Selector(Area, ref y, "P", 0, 3));
        y = 0f;
        Input(EventType.MouseDown, 200f, 10f);
        Assert.Equal(0, Widgets.Selector(Area, ref y, "P", 2, 3));
        y = 0f;
        // With no items, the result is 0 and the label is "(none)", even for an out-of-range index
        // of 4.
        string screen = Frame(() => Assert.Equal(0, Widgets.Selector(Area, ref y, "P", 4, 0)));
        Assert.Contains("\"(none)\"", screen);
    }
}
