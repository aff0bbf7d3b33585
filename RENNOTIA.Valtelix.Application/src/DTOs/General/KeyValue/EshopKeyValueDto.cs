namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

/// <summary>
/// Holds a name, an active flag, a document type, customer defaults and an activity name; its codes
/// are non-nullable longs, so an unset code reads 0 rather than null.
/// </summary>
public class EshopKeyValueDto
{
    public string Name { get; set; }
    public bool IsActive { get; set; }
    public long DocumentType { get; set; }
    public bool IsNewCorrespondent { get; set; }
    public long DefaultCustomer { get; set; }
    public long DefaultCustomerGroup { get; set; }
    public long DefaultDetailAccountGroup { get; set; }
    public string ActivityName { get; set; }
}
