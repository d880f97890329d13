/*
 * Holds the menu's shared look: fixed colours, a 1×1 white texture that is tinted through
 * GUI.color to paint solid blocks, and the text and button styles. Ensure builds the texture and
 * the styles lazily, so it has to run at the start of each OnGUI before anything is drawn. Until
 * then Fill and every style are null and cannot be used.
 */
using UnityEngine;

namespace LethalCompanyMod
{
    /// <summary>
    /// 共享主题：深色卡片上的配色、1×1 白色纹理与各控件的文字 / 按钮样式。
    /// </summary>
    public static class Theme
    {
        /// <summary>强调色：开关开启轨道、滑杆填充、强调按钮。</summary>
        public static readonly Color Accent = new Color(0.30f, 0.62f, 1.00f);
        /// <summary>关闭状态的开关轨道与滑槽。</summary>
        public static readonly Color OffTrack = new Color(0.26f, 0.28f, 0.33f);
        /// <summary>行背景（选择器中部、普通按钮）。</summary>
        public static readonly Color Row = new Color(0.16f, 0.17f, 0.21f);
        /// <summary>鼠标悬停行的半透明高亮。</summary>
        public static readonly Color RowHover = new Color(1f, 1f, 1f, 0.06f);
        /// <summary>标题下方的半透明分隔线。</summary>
        public static readonly Color Border = new Color(1f, 1f, 1f, 0.12f);

        /// <summary>1×1 白色纹理，配合 GUI.color 着色绘制色块。</summary>
        public static Texture2D TexWhite;

        /// <summary>文字与按钮样式，由 Ensure() 创建。</summary>
        public static GUIStyle SectionHeader, RowLabel, ValueLabel, Small, Center, Button, ButtonAccent;

        /// <summary>首次调用时创建纹理与样式，之后不做任何事。</summary>
        public static void Ensure()
        {
            // TexWhite serves as the "already built" flag. If it is set back to null, every style
            // is rebuilt on the next call.
            if (TexWhite != null) return;
            TexWhite = Solid(Color.white);
            SectionHeader = Text(11, TextAnchor.MiddleLeft, Accent);
            RowLabel = Text(13, TextAnchor.MiddleLeft, Color.white);
            ValueLabel = Text(13, TextAnchor.MiddleRight, Accent);
            Small = Text(11, TextAnchor.MiddleLeft, new Color(0.65f, 0.68f, 0.75f));
            Center = Text(13, TextAnchor.MiddleCenter, Color.white);
            Button = Text(13, TextAnchor.MiddleCenter, Color.white);
            // The background is a separate solid texture and is not tinted, so Button and
            // ButtonAccent differ only in the colour baked into it.
            Button.normal.background = Solid(Row);
            ButtonAccent = Text(13, TextAnchor.MiddleCenter, Color.white);
            ButtonAccent.normal.background = Solid(Accent);
        }

        /// <summary>用指定颜色填充矩形，之后恢复 GUI.color。</summary>
        public static void Fill(Rect r, Color c)
        {
            // Restoring the previous tint keeps the fill colour from spreading to later draw
            // calls.
            Color oc = GUI.color;
            GUI.color = c;
            GUI.DrawTexture(r, TexWhite);
            GUI.color = oc;
        }

        private static Texture2D Solid(Color c)
        {
            Texture2D t = new Texture2D(1, 1);
            t.SetPixel(0, 0, c);
            // In Unity, SetPixel changes reach the texture only after Apply.
            t.Apply();
            return t;
        }

        private static GUIStyle Text(int size, TextAnchor anchor, Color color)
        {
            // Only the font size, alignment and normal text colour are set; every other style
            // state keeps its default.
            GUIStyle s = new GUIStyle { fontSize = size, alignment = anchor };
            s.normal.textColor = color;
            return s;
        }
    }
}
