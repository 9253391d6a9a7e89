using System.Drawing;

namespace ZBCommonControls
{
    static class DefaultControlValues
    {
        /// <summary>
        /// A new instance each time, so that editing one control's corners leaves the others alone.
        /// </summary>
        public static Corners Corners { get { return new Corners(3, 3, 3, 3); } }

        public static readonly Color BorderColor = System.Drawing.Color.Black;

        public static readonly GradientStyle Gradient = GradientStyle.Normal;

        public static readonly int BorderWidth = 1;

        /// <summary>
        /// Follows Gradient, so it is true while Gradient stays Normal.
        /// </summary>
        public static readonly bool DrawInnerButton = !(Gradient == GradientStyle.Flat);

        public static readonly Font Font = new Font("Microsoft Sans Serif", 8.25f);

        public static readonly Color TextColor = System.Drawing.Color.Black;

        public static readonly Color DropDownColor = System.Drawing.Color.Black;

        /// <summary>
        /// Added after the border and shadow offset, so with a one-pixel border and a shadow the
        /// text starts at x = 2 + 6 = 8.
        /// </summary>
        public static readonly int TextPadding = 6;
    }
}
