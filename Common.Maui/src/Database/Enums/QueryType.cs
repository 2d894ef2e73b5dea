/*
 * Lists query kinds; Unknown comes first, so it is the enum's default value 0.
 */
namespace Common.Maui.Database.Enums;

public enum QueryType
{
    Unknown,
    Default,
    Filter,
    Id,
    Last
}
