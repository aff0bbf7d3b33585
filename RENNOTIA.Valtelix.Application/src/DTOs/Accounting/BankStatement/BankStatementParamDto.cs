using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;

/// <summary>
/// Input for creating a statement header.
/// </summary>
public class BankStatementParamDto
{
    public long SubsidiaryAccountCode { get; set; }
    public long BankDetailAccountCode { get; set; }
    public decimal PreviousBalance { get; set; }
    public bool IsFileOnly { get; set; }
    public bool IsReverseDateTime { get; set; }
    /// <summary>
    /// StartDate bounds the first line that may be imported.
    /// </summary>
    public DateTime StartDate { get; set; }
    /// <summary>
    /// The start date as the user typed it, in the system calendar; the create and update
    /// handlers convert it with GetSystemDate.
    /// </summary>
    public string? StartDateLocal { get; set; }
}
