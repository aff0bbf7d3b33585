namespace UI.Classes;

/// <summary>
/// The filter a user chose on a form, keyed by the form's code and the filter's code.
/// UserId stays null when the page is opened with no user in ViewBag.
/// </summary>
public class UserSelectedFilter
{
    public int? UserId { get; set; }
    public int FilterCode { get; set; }
    public int FormCode { get; set; }
}
