/*
 * List-row form of a store with StoreDto's fields except IsActive and Users. Both credit flags are
 * nullable bool here, so a row can leave them unset.
 */
using RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;

public class StoresDto
{

    public long Code { get; set; }
    public string Name { get; set; }
    public StoreType StoreType { get; set; }
    public string StoreTypeName { get; set; }
    public long? DetailAccountCode { get; set; }
    public string? DetailAccountName { get; set; }
    public long? BranchCode { get; set; }
    public string? BranchName { get; set; }
    public string? Summary { get; set; }
    public bool? IsAllProductCredit { get; set; }
    public bool? IsAllUserCredit { get; set; }
}
