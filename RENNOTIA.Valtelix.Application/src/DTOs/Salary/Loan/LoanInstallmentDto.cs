using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;

/// <summary>
/// One repayment row as read back.
/// </summary>
public sealed class LoanInstallmentDto
{
    public long Code { get; set; }

    public long LoanCode { get; set; }

    public string DateLocal { get; set; }

    public long Amount { get; set; }

    /// <summary>
    /// Null when the installment has not been tied to a wage receipt.
    /// </summary>
    public long? WageReceiptCode { get; set; }

    public bool IsManualPayment { get; set; }

    /// <summary>
    /// Paid through a wage receipt or by hand; unpaid only when neither is set.
    /// </summary>
    public bool IsPaid => WageReceiptCode != null || IsManualPayment;

    public string State { get; set; }
}
