/*
 * Holds the column and parameter names as string constants, each equal to its own identifier, so
 * queries and readers can refer to names without repeating literals.
 */
namespace Common.Maui.Database.Noun;

/// <summary>
/// Column and parameter names of the admin and version tables.
/// </summary>
public static class Column
{
    /// <summary>
    /// ID and Id differ only in letter case and are two distinct constants, so a case-sensitive
    /// comparison treats them as different names.
    /// </summary>
    public const string ID = "ID";
    public const string Id = "Id";

    public const string Active = "Active";
    public const string AppId = "AppId";
    public const string Comment = "Comment";
    public const string DbConnection = "DbConnection";
    public const string DbHost = "DbHost";
    public const string DbName = "DbName";
    public const string DeviceType = "DeviceType";
    public const string Email = "Email";
    public const string FirstName = "FirstName";
    public const string Host = "Host";
    public const string Item1Count = "Item1Count";
    public const string Item1Name = "Item1Name";
    public const string Item2Count = "Item2Count";
    public const string Item2Name = "Item2Name";
    public const string LastName = "LastName";
    public const string Password = "Password";
    public const string Port = "Port";
    public const string RegisterDate = "RegisterDate";
    public const string StartupDateTime = "StartupDateTime";
    public const string UserId = "UserId";
    public const string UserName = "UserName";
    public const string Version = "Version";
}
