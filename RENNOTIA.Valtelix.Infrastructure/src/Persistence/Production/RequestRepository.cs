/*
 * Reads production requests together with their product, unit, correspondent and remaining
 * quantity. GetSql builds the one SQL text that both reads use. The list read passes it to the
 * base class's paged GetAllAsync with a filter, sort and page number. The single read returns the
 * first matching row, or default when none matches.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production;

internal sealed partial class RequestRepository : GenericRepository, IRequestRepository
{
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    public RequestRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate)
        : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    /// <summary>
    /// Only hasRemained == true adds a condition. It keeps requests that still have quantity left.
    /// False adds nothing.
    /// </summary>
    public async Task<ResultSet<RequestDto>> GetAllAsync(bool hasRemained, long? productCode, long? productPropertyCode, string filter, string sort,
       int pageNo)
    {
        var sql = GetSql(hasRemained: hasRemained, productCode: productCode, productPropertyCode: productPropertyCode);
        return await GetAllAsync<RequestDto>(sql, filter, pageNo, sort);
    }

    public async Task<RequestDto> GetAsync(long code)
    {
        // Only the code filter is set here, so at most the row with that primary code comes back.
        var sql =  GetSql(code: code);
        return await _connectionContext.QueryFirstOrDefaultAsync<RequestDto>(sql);
    }

    /// <summary>
    /// The numeric filters are written into the text as literal numbers rather than as Dapper
    /// parameters. A null filter adds an empty line.
    /// </summary>
    private string GetSql(long? code = null, bool? hasRemained = null, long? productCode = null, long? productPropertyCode = null)
    {
        // QtyRemained converts Qty to base units with Zarib_User, using 1 when no secondary-unit
        // row exists. It subtracts the base-unit quantity used on TL_KartStd cards for the
        // request, then divides back. For example, Qty 5 with factor 12 gives 60, less 24 used,
        // and (60-24)/12 gives 3.
        return
        $@"SELECT
   Dt.Code,
   CorrespondentCode = Dt.CodeTarafH,
   CorrespondentName = Th.FullNameFamil,
   ProductCode = Dt.CodeKala,
   ProductPropertyCode = Dt.CodePartProperty,
   ProductName = ISNULL(Pr.Name, Ka.Name),
   ProductId = Ka.shenaseh + ISNULL('-' + CAST(Dt.CodePartProperty as varchar),''),
   UnitCode = Dt.CodeUnit,
   UnitName = Un.Name,
   Dt.Qty,
   TrackingCode = Dt.CodePeigiri,
   TrackingDate = Dt.DatePeigiriM,
   Summary = Dt.Tozihat,
   RegDate = Dt.RegDateM,
   RequiredDate = Dt.DateNiazM,
   QtyRemained = ((Dt.Qty * ISNULL(Se.Zarib_User,1)) - (ISNULL(Ks.QtyUsed,0))) / ISNULL(Se.Zarib_User,1),
   Name = Dt.Name
FROM Tl_DarkhastTolid Dt
INNER JOIN Kala Ka ON Ka.Code = Dt.CodeKala
INNER JOIN Kala_Unit Un ON Un.Code = Dt.CodeUnit
LEFT JOIN An_PartProperty Pr ON Pr.Code = Dt.CodePartProperty 
LEFT JOIN TarafHV Th ON Th.Code = Dt.CodeTarafH
LEFT JOIN AN_SecondaryKalaUnits Se ON Se.CodeKala = Dt.CodeKala AND Se.CodeUnit = Dt.CodeUnit 
LEFT JOIN (
   SELECT
       CodeDarkhast, 
       QtyUsed = SUM(Ks.Qty * ISNULL(Ku.Zarib_User,1))          
   FROM TL_KartStd Ks  
   LEFT JOIN AN_SecondaryKalaUnits Ku ON Ku.CodeKala = Ks.CodeKala AND Ku.CodeUnit = Ks.CodeUnit
   WHERE CodeDarkhast IS NOT NULL     
   GROUP BY CodeDarkhast 
)Ks On Ks.CodeDarkhast = Dt.Code  
WHERE 1=1
{(code.HasValue ? $"AND Dt.Code={code}" : "")}
{(hasRemained.HasValue && hasRemained.Value ? "AND (Dt.Qty * ISNULL(Se.Zarib_User,1)) - ISNULL(Ks.QtyUsed,0) > 0" : "")}
{(productCode.HasValue ? $" AND Dt.CodeKala = {productCode}" : "")}
{(productPropertyCode.HasValue ? $" AND Dt.CodePartProperty = {productPropertyCode}" : "")}";
    }
}
