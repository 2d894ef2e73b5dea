/*
 * Holds application info strings that are fixed at construction. ToString lists title, version,
 * author, email and website in brackets, and leaves out both icon values.
 */
namespace Common.Maui.Data
{
    public class About(string appTitle, string version, string author, string email, string website, string appIcon, string blogIcon)
    {
        public string AppTitle { get; } = appTitle;

        public string Version { get; } = version;

        public string Author { get; } = author;

        public string Email { get; } = email;

        public string Website { get; } = website;

        public string AppIcon { get; } = appIcon;

        public string BlogIcon { get; } = blogIcon;

        public override string ToString()
        {
            return $"[{AppTitle}, {Version}, {Author}, {Email}, {Website}]";
        }
    }
}
