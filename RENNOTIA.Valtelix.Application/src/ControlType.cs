/// <summary>
/// Values start at 1, so default(ControlType) is 0 and matches no member.
/// </summary>
public enum ControlType
{
    Text = 1,
    Date = 2,
    DateM = 3,
    TimeHHMM = 4,
    Combo = 5,
    CheckBox = 6,
    ComboText = 7,
    /// <summary>
    /// Sent to the report renderer in place of Text: a value the report reads but does not show.
    /// </summary>
    Hidden = 8,
}
