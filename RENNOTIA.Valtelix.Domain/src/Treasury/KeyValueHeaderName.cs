namespace RENNOTIA.Valtelix.Domain.Enums.Treasury;

/// <summary>
/// Header (section) names of the key-value settings the treasury reads; the name is the header
/// as stored. LinkHesab holds the account links (groups and accounts used by default).
/// </summary>
public enum KeyValueHeaderName
{
    LinkHesab
}
