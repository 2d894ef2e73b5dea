/*
 * Settable tip row derived from DataBase with app id, active flag, text and sort index; the
 * parameterless constructor leaves every value at its default.
 */
namespace Common.Maui.Data
{
    public class Tipps : DataBase
    {
        public Tipps()
        {
        }

        public Tipps(int id, int appId, bool active, string text, int sortIndex)
        {
            Id = id;
            AppId = appId;
            Active = active;
            Text = text;
            SortIndex = sortIndex;
        }

        public int AppId { get; set; }

        public bool Active { get; set; }

        public string Text { get; set; }

        public int SortIndex { get; set; }
    }
}
