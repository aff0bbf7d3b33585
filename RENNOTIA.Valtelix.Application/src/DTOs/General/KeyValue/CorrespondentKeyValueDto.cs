/*
 * Holds default correspondent and detail account group codes, plus flags for whether national ID
 * and mobile number are required and whether national ID, mobile and tel may repeat; any flag not
 * set reads false.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public sealed class CorrespondentKeyValueDto
{
    public long? DefaultCorrespondentGroup { get; set; }
    public long? DefaultDetailAccountGroup { get; set; }
    public bool IsNationalIdRequired { get; set; }
    public bool IsAllowDuplicatedNationalId { get; set; }
    public bool IsMobileNoRequired { get; set; }
    public bool IsAllowDuplicatedMobileNo { get; set; }
    public bool IsAllowDuplicatedTel { get; set; }
}
