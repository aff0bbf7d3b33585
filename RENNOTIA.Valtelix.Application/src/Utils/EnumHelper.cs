using System.ComponentModel;
using System.Reflection;

namespace RENNOTIA.Valtelix.Application.Utils;

/// <summary>
/// One enum member as a form offers it: its numeric value and its Description text.
/// </summary>
public class EnumItemDto<T> where T : struct, Enum
{
    public int Value { get; set; }
    public string? Description { get; set; }
}

/// <summary>
/// Lists the members of an enum so combos and condition lists can be filled from it.
/// </summary>
public static class EnumHelper
{
    /// <summary>
    /// Members come in declaration order. A member without a Description attribute shows its name.
    /// </summary>
    public static List<EnumItemDto<T>> ToList<T>() where T : struct, Enum
    {
        return Enum.GetValues<T>()
            .Select(item => new EnumItemDto<T>
            {
                Value = Convert.ToInt32(item),
                Description = typeof(T).GetField(item.ToString())?
                    .GetCustomAttribute<DescriptionAttribute>()?.Description ?? item.ToString()
            })
            .ToList();
    }
}
