/*
 * Kinds of query a request can carry; zero is Unknown.
 */
namespace meinhaushalt.Maui.Database.Enums;

public enum QueryType
{
    Unknown = 0,
    Default = 1,
    Filter = 2,
    Id = 3,
    Last = 4
}
