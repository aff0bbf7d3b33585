namespace RENNOTIA.Valtelix.Domain.Constants;

/// <summary>
/// Shared code constants. The default summary commands import it statically and use none of its
/// members yet, so it holds none.
/// </summary>
public static class CodeConstants
{
}
