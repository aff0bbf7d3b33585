/*
 * Describes one installment's transaction document: its amount, serial, number and date (as both a
 * DateTime and local text), plus the linked accounting document number and fiscal year.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;

public class InstallmentTrsDto
{
    public decimal Amount { get; set; }
    public long TrsDocumentSerial { get; set; }
    public long TrsDocumentNumber { get; set; }
    public DateTime TrsDocumentDate { get; set; }
    public string TrsDocumentDateLocal { get; set; }
    public long AccDocumentNumber { get; set; }
    public short FiscalYear { get; set; }
}
