/*
 * Wraps a hex color string; Value parses Hex again with Color.FromArgb on every read.
 */
using Microsoft.Maui.Graphics;

namespace Common.Maui.Data
{
    public class AppColor(string hex)
    {
        public string Hex { get; set; } = hex;

        public Color Value
        {
            get { return Color.FromArgb(Hex); }
        }
    }
}
