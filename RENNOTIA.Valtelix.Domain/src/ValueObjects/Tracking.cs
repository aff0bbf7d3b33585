namespace RENNOTIA.Valtelix.Domain.ValueObjects;

/// <summary>
/// A tracking number with its date, as given (the date is a local-calendar string).
/// </summary>
public class Tracking
{
    public Tracking(string code, string date)
    {
        Code = code;
        Date = date;
    }

    public string Code { get; }
    public string Date { get; }
}
