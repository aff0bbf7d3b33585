namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// A code and its name, as a row of a selection list.
/// </summary>
public class CodeNameViewModel
{
    public long Code { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// A code and its name where the code is text (values of a combo box).
/// </summary>
public class CodeNameStringModel
{
    public string Code { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// A code and its name with whether it is ticked (e.g. the roles of a user).
/// </summary>
public class CheckedModel
{
    public long Code { get; set; }
    public string Name { get; set; }
    public bool Checked { get; set; }
}

/// <summary>
/// A product given by its code.
/// </summary>
public class ProductCodeModel
{
    public long Code { get; set; }
}

/// <summary>
/// The subsidiary (moain) account of an accounting line, given by its code; -1 marks it unset.
/// </summary>
public class MoainDto
{
    public long Code { get; set; } = -1;
}

/// <summary>
/// A bank account being edited: its code and name.
/// </summary>
public class BankModel
{
    public long Code { get; set; }
    public string Name { get; set; }
}
