/*
 * Settable unit row derived from DataBase with a name and an abbreviation. ToString gives, for
 * example, [3, Meter, m].
 */
namespace Common.Maui.Data
{
    public class UnitData : DataBase
    {
        public UnitData()
        {
        }

        public UnitData(int id, string name, string abbr)
        {
            Id = id;
            Name = name;
            Abbr = abbr;
        }

        public string Name { get; set; }

        public string Abbr { get; set; }

        public override string ToString()
        {
            return $"[{Id}, {Name}, {Abbr}]";
        }
    }
}
