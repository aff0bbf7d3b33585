namespace RENNOTIA.Valtelix.Application.Enums.General;

/// <summary>
/// How the page shows a response's message; its display name goes in the response Description.
/// </summary>
public enum SnackType
{
    Default
}
