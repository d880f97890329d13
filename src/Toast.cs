/*
 * Keeps a short queue of timed on-screen notifications and draws them as a stack in the top-right
 * corner. Show, Toggle and Info append entries, and once there are more than six the oldest is
 * dropped. Draw is meant to run on every GUI pass: it first removes expired entries, then draws
 * each remaining one as a dark card with a coloured bar and white text, with all three faded by
 * the same alpha. Times come from Time.realtimeSinceStartup, so Time.timeScale does not change how
 * long an entry lasts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LethalCompanyMod
{
    /// <summary>
    /// 右上角通知条：半透明黑色卡片，左侧一根颜色竖条 + 白字，按时长自动消失，最多同时六条。
    /// </summary>
    public static class Toast
    {
        private struct Msg
        {
            public string Text;
            public float Born;
            public float Until;
            public Color Color;
        }

        private static readonly List<Msg> _msgs = new List<Msg>();
        private static readonly Color Green = new Color(0.35f, 0.90f, 0.50f);
        private static readonly Color Gray = new Color(0.65f, 0.68f, 0.75f);

        public static void Show(string text, Color color, float dur = 2.5f)
        {
            float now = Time.realtimeSinceStartup;
            _msgs.Add(new Msg { Text = text, Born = now, Until = now + dur, Color = color });
            // Adding a seventh message evicts index 0, the oldest entry, so at most six are ever
            // stored.
            if (_msgs.Count > 6) _msgs.RemoveAt(0);
        }

        public static void Toggle(string label, bool on)
            => Show((on ? "启用:  " : "禁用:  ") + label, on ? Green : Gray);

        /// <summary>信息型通知（绿色）。</summary>
        public static void Info(string text) => Show(text, Green);

        public static void Draw()
        {
            if (_msgs.Count == 0) return;
            Theme.Ensure();

            float now = Time.realtimeSinceStartup;
            // The card is 300 wide and sits 20 pixels in from the right edge.
            float x = Screen.width - 300f - 20f;
            float y = 24f;

            // The loop runs backwards so that RemoveAt does not shift an entry past the loop index
            // before it has been checked.
            for (int i = _msgs.Count - 1; i >= 0; i--)
                if (_msgs[i].Until < now) _msgs.RemoveAt(i);

            for (int i = 0; i < _msgs.Count; i++)
            {
                Msg m = _msgs[i];
                float age = now - m.Born;
                float left = m.Until - now;
                // Alpha fades in over the first 0.12 s and out over the last 0.40 s. For example,
                // at age 0.06 s with 0.2 s left it is 0.5 × 0.5 = 0.25. With the default 2.5 s
                // duration it stays at full alpha from 0.12 s to 2.1 s.
                float a = Mathf.Clamp01(age / 0.12f) * Mathf.Clamp01(left / 0.40f);

                Rect r = new Rect(x, y, 300f, 34f);
                Color oc = GUI.color;

                GUI.color = new Color(0f, 0f, 0f, 0.72f * a);
                GUI.DrawTexture(r, Theme.TexWhite);
                GUI.color = new Color(m.Color.r, m.Color.g, m.Color.b, a);
                GUI.DrawTexture(new Rect(r.x, r.y, 4f, r.height), Theme.TexWhite);

                GUIStyle st = Theme.RowLabel;
                Color tc = st.normal.textColor;
                // RowLabel is a shared style, so its text colour is changed only for this label
                // and then restored on the next line.
                st.normal.textColor = new Color(1f, 1f, 1f, a);
                GUI.Label(new Rect(r.x + 14f, r.y, r.width - 18f, r.height), m.Text, st);
                st.normal.textColor = tc;

                GUI.color = oc;
                // Each card is 34 tall and is followed by an 8-pixel gap before the next one.
                y += 42f;
            }
        }
    }
}
