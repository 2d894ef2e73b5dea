/*
 * Settable value and display-name pair, both set by the primary constructor.
 */
namespace Common.Maui.Data
{
    public class SymbolData(string value, string name)
    {
        public string Value { get; set; } = value;

        public string Name { get; set; } = name;
    }
}
