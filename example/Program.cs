/*
 * Runs a small settings menu without an engine: Main reads one input event per line from standard
 * input, makes it Event.current, calls OnGUI once, and echoes the resulting menu state. OnGUI
 * passes one y cursor by ref through every Widgets call, so the order of calls sets the order of
 * rows. The static fields keep the menu state between calls, and each control's return value is
 * written back to them. When input ends, Main sends a single Repaint event, and only that event
 * makes the draw calls print.
 */
using System;
using System.Globalization;
using System.Threading;
using LethalCompanyMod;
using UnityEngine;

/// <summary>
/// 示例：一个小菜单的 OnGUI，Main 扮演引擎——标准输入每行一个输入事件，结束后绘制一帧。
/// </summary>
public static class Program
{
    private static readonly string[] Presets = { "Default", "Fast", "Quiet" };
    private static readonly Rect Panel = new Rect(40f, 40f, 320f, 400f);
    private static bool _godMode;
    private static float _speed = 5f;
    private static string _name = "";
    private static int _preset;

    private static void OnGUI()
    {
        // Must run before any Widgets call, because the styles and white texture are null until it
        // does; every later call returns at once.
        Theme.Ensure();
        float y = Panel.y;
        Widgets.Header(Panel, ref y, "Player");
        bool god = Widgets.Toggle(Panel, ref y, "God mode", _godMode);
        // Toasts only on a change, so a frame that leaves the toggle alone queues nothing; the
        // assignment inside the argument stores the new state first.
        if (god != _godMode) Toast.Toggle("God mode", _godMode = god);
        _speed = Widgets.Slider(Panel, ref y, "Speed", _speed, 0f, 10f);
        _name = Widgets.TextRow(Panel, ref y, "Name", _name, 8);
        // _preset indexes Presets directly, so Selector must keep it between 0 and 2 here.
        _preset = Widgets.Selector(Panel, ref y, Presets[_preset], _preset, Presets.Length);
        Widgets.Spacer(ref y);
        // Button2 gives 0 for the left button, 1 for the right and -1 for neither.
        int pressed = Widgets.Button2(Panel, ref y, "Save", "Reset speed", accentA: true);
        if (pressed == 0) Toast.Info("Saved preset " + Presets[_preset]);
        if (pressed == 1) _speed = 5f;
        if (Widgets.Button(Panel, ref y, "Ping")) Toast.Show("Ping!", new Color(1f, 0.8f, 0.3f));
        Widgets.Info(Panel, ref y, "Speed " + _speed.ToString("0.0", CultureInfo.InvariantCulture));
        // Drawn last, so the toasts sit over the menu.
        Toast.Draw();
    }

    /// <summary>每行输入：down X Y / drag X Y / up X Y（鼠标），或 key C（在上次鼠标位置输入字符）。</summary>
    public static void Main()
    {
        Vector2 mouse = new Vector2(0f, 0f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries lets runs of spaces separate tokens, which means a space can
            // never be typed as a key.
            string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length < 2) continue;
            Event e = new Event();
            if (p[0] == "key")
            {
                e.type = EventType.KeyDown;
                // Only the first character counts: "key xyz" types 'x'.
                e.character = p[1][0];
            }
            else
            {
                // An unknown verb becomes Used, which no control reacts to, but its X Y still move
                // the mouse; a mouse line with fewer than three tokens throws on p[2].
                e.type = p[0] == "down" ? EventType.MouseDown : p[0] == "drag" ? EventType.MouseDrag
                       : p[0] == "up" ? EventType.MouseUp : EventType.Used;
                mouse = new Vector2(float.Parse(p[1], CultureInfo.InvariantCulture),
                                    float.Parse(p[2], CultureInfo.InvariantCulture));
            }
            // Key events reuse the last mouse position, so typing reaches the name field only if
            // the last mouse line pointed inside it.
            e.mousePosition = mouse;
            Event.current = e;
            OnGUI();
            // The input is left-aligned and padded to 14 characters so the state columns line up.
            Console.WriteLine($"{line,-14} god={_godMode} speed={_speed.ToString("0.0", CultureInfo.InvariantCulture)} " +
                              $"name=\"{_name}\" preset={Presets[_preset]}");
        }

        // Let the toasts fade in, then draw one frame: the stand-in prints it as the screen.
        Thread.Sleep(200);
        // Repaint is the only event type on which draw calls print anything.
        Event.current = new Event { type = EventType.Repaint };
        OnGUI();
    }
}
