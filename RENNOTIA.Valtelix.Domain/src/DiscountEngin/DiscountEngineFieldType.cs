namespace RENNOTIA.Valtelix.Domain.Enums.DiscountEngin;

/// <summary>
/// String is 0, so an unset field type reads as String.
/// </summary>
public enum DiscountEngineFieldType
{
    String = 0,
    Numeric = 1,
    Date = 2,
    Boolean = 3,

    // The names the condition evaluator uses for the same field types.
    Text = String,
    DateTime = Date
}
