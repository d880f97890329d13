/*
 * Provides immediate-mode IMGUI row helpers. Each call draws one control at the current y inside
 * area, then advances y by the height of that row, so callers can chain rows without computing
 * positions. Controls do not keep their values: each returns the updated value, and the caller
 * must store it and pass it back on the next frame. Slider is the one exception to this. It shares
 * a single static drag ID across all calls, so only one slider can be dragged at a time, and its
 * label is what identifies it.
 */
using UnityEngine;

namespace LethalCompanyMod
{
    /// <summary>
    /// 可复用的主题化输入控件。每个方法都会推进 ref y，
    /// 使下一个控件紧接在下方绘制。
    /// </summary>
    public static class Widgets
    {
        public const float RowH = 32f;                // 统一行高

        // ----------------------------------------------------------
        // 当前被拖动的滑块 ID（以标签区分）—— 按下后锁定该滑块，直到鼠标松开为止
        // ----------------------------------------------------------
        private static string _activeSlider;

        // ============================ 通用组件 ============================

        /// <summary>分区标题栏 + 细分隔线。</summary>
        public static void Header(Rect area, ref float y, string text)
        {
            Rect r = new Rect(area.x, y, area.width, 22);
            GUI.Label(new Rect(r.x, r.y + 6, r.width, 16), text.ToUpperInvariant(), Theme.SectionHeader);
            Theme.Fill(new Rect(r.x, r.yMax - 1f, r.width, 1f), Theme.Border);
            y += 26f;
        }

        /// <summary>透明空行。</summary>
        public static void Spacer(ref float y, float h = 8f) { y += h; }

        // ============================ 开关 ============================

        /// <summary>主题化滑动开关：轨道 + 白色滑块，开启时轨道使用强调色。</summary>
        public static bool Toggle(Rect area, ref float y, string label, bool value)
        {
            Rect r = new Rect(area.x, y, area.width, RowH);
            // The hover fill is drawn before the label so that it appears behind the text.
            if (r.Contains(Event.current.mousePosition)) Theme.Fill(r, Theme.RowHover);

            GUI.Label(new Rect(r.x + 4f, r.y, r.width - 60f, r.height), label, Theme.RowLabel);

            const float sw = 40f, sh = 20f, pad = 3f;
            Rect sr = new Rect(r.xMax - sw - 6f, r.y + (RowH - sh) / 2f, sw, sh);
            Theme.Fill(sr, value ? Theme.Accent : Theme.OffTrack);
            float kr = sh - 2f * pad;
            // The knob is sh − 2·pad = 14 square. When on, its left edge sits at sr.xMax − 17.
            // When off, it sits at sr.x + 3.
            Theme.Fill(new Rect(value ? sr.xMax - kr - pad : sr.x + pad, sr.y + pad, kr, kr), Color.white);

            // An invisible button covering the whole row makes the entire row clickable, not just
            // the switch. Each click flips the returned value.
            if (GUI.Button(r, GUIContent.none, GUIStyle.none)) value = !value;

            y += RowH;
            return value;
        }

        // ============================ 滑块（单个状态机，支持多实例） ============================

        /// <summary>滑杆控件：自定义轨道 + 拖拽手柄，按 ID 锁定当前拖动的滑块。</summary>
        public static float Slider(Rect area, ref float y, string label, float value, float min, float max, string fmt = "0.0")
        {
            Rect r = new Rect(area.x, y, area.width, 38);
            GUI.Label(new Rect(r.x + 4, r.y, r.width - 60, 18), label, Theme.RowLabel);
            GUI.Label(new Rect(r.xMax - 64, r.y, 60, 18), value.ToString(fmt), Theme.ValueLabel);

            const float trackH = 6;
            Rect tr = new Rect(r.x + 4, r.y + 22, r.width - 12, trackH);
            // For example, min 0, max 10 and value 2.5 give t = 0.25. A value outside the range
            // pins the handle to the end of the track, while the text label still shows the real
            // value.
            float t = Mathf.Clamp01(Mathf.InverseLerp(min, max, value));

            // 滑槽 + 强调色填充 + 白色手柄
            Theme.Fill(tr, Theme.OffTrack);
            Theme.Fill(new Rect(tr.x, tr.y, tr.width * t, trackH), Theme.Accent);
            Theme.Fill(new Rect(tr.x + tr.width * t - 7f, tr.y - 5f, 14f, 16f), Color.white);

            Event e = Event.current;
            // The hit area reaches 6 pixels past each end of the track and 9 pixels above it,
            // which makes the handle easier to grab.
            Rect hit = new Rect(tr.x - 6f, tr.y - 9f, tr.width + 12f, 24f);
            if (e.type == EventType.MouseDown && hit.Contains(e.mousePosition))
            {
                // The label is the drag ID, so sliders drawn at the same time need distinct
                // labels. The press is used below, which stops other controls from reacting to it.
                _activeSlider = label;
            }
            // A MouseDown on this slider falls through to the drag branch in the same event, so a
            // single click jumps the value straight to the pointer.
            if (_activeSlider == label)
            {
                // Releasing the mouse ends the drag lock but leaves the value at its last dragged
                // position.
                if (e.type == EventType.MouseUp) _activeSlider = null;
                else if (e.type == EventType.MouseDrag || e.type == EventType.MouseDown)
                {
                    // For example, with the track at x = 10, width 200 and the pointer at x = 60,
                    // nt is 0.25; with min 0 and max 10 the value becomes 2.5.
                    float nt = Mathf.Clamp01((e.mousePosition.x - tr.x) / tr.width);
                    value = Mathf.Lerp(min, max, nt);
                    e.Use();
                }
            }
            y += 40f;
            return value;
        }

        // ============================ 按钮 ============================

        /// <summary>单个按钮（强调色 / 中性副色）。</summary>
        public static bool Button(Rect area, ref float y, string label, bool accent = false, float widthFrac = 1f)
        {
            // widthFrac narrows the button from the left edge; for example, 0.5 makes it half the
            // area width.
            bool clicked = GUI.Button(new Rect(area.x, y, area.width * widthFrac, 28), label,
                                      accent ? Theme.ButtonAccent : Theme.Button);
            y += 34f;
            return clicked;
        }

        /// <summary>双拼按钮，返回被按下的索引（0 / 1），未按下返回 -1。</summary>
        public static int Button2(Rect area, ref float y, string a, string b, bool accentA = false, bool accentB = false)
        {
            const float gap = 6f;
            // For example, an area 306 wide gives two 150-wide buttons with a 6-pixel gap between
            // them.
            float w = (area.width - gap) / 2f;
            int res = -1;
            if (GUI.Button(new Rect(area.x, y, w, 28), a, accentA ? Theme.ButtonAccent : Theme.Button)) res = 0;
            // If both checks report a click in the same event, the second one overwrites res, so 1
            // wins.
            if (GUI.Button(new Rect(area.x + w + gap, y, w, 28), b, accentB ? Theme.ButtonAccent : Theme.Button)) res = 1;
            y += 34f;
            return res;
        }

        // ============================ 输入控件 ============================

        /// <summary>
        /// 主题化文本输入行：左侧固定宽度的前缀标签 + 右侧占满剩余宽度的输入框。
        /// </summary>
        public static string TextRow(Rect area, ref float y, string label, string value, int maxLen = 24)
        {
            GUI.Label(new Rect(area.x + 4f, y, 84f, 26f), label, Theme.RowLabel);
            // A null value is shown and returned as an empty string, and the field accepts at most
            // maxLen characters.
            value = GUI.TextField(new Rect(area.x + 90f, y, area.width - 94f, 26f), value ?? "", maxLen);
            y += RowH;
            return value;
        }

        /// <summary>预设选择器（左右箭头循环），返回更新后的索引（支持 count==0 的场景）。</summary>
        public static int Selector(Rect area, ref float y, string current, int index, int count)
        {
            Rect row = new Rect(area.x, y, area.width, 30);
            float arrowW = RowH;
            if (GUI.Button(new Rect(row.x, row.y, arrowW, 28), "<", Theme.Button)) index--;
            if (GUI.Button(new Rect(row.xMax - arrowW, row.y, arrowW, 28), ">", Theme.Button)) index++;
            // This wraps the index in both directions. With count 5, −1 becomes 4 and 5 becomes 0.
            // With count 0 or less, the index is forced to 0.
            index = count <= 0 ? 0 : ((index % count) + count) % count;

            Rect mid = new Rect(row.x + arrowW + 4, row.y, row.width - 2 * arrowW - 8, 28);
            Theme.Fill(mid, Theme.Row);
            // The counter is shown 1-based, so index 0 of 3 appears as "(1/3)".
            GUI.Label(mid,
                      count > 0 ? current + "   (" + (index + 1) + "/" + count + ")" : "(none)",
                      Theme.Center);

            y += 34f;
            return index;
        }

        /// <summary>小号信息行。</summary>
        public static void Info(Rect area, ref float y, string text)
        {
            Rect r = new Rect(area.x, y, area.width, 20);
            GUI.Label(new Rect(r.x + 2, r.y, r.width - 4, r.height), text, Theme.Small);
            y += 22f;
        }
    }
}
