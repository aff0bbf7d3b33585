/*
 * Holds the write side of the request repository: insert, update and delete of Tl_DarkhastTolid
 * rows, plus a general log entry. Insert and update pass the entity itself to DynamicParameters,
 * so each @name in the SQL is bound from the entity property of the same name. The English
 * property names map onto the table's own column names inside the SQL text.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Entities.Production;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production;

internal sealed partial class RequestRepository:GenericRepository, IRequestRepository
{
    public async Task InsertAsync(Request entity)
    {
        // When Code is zero or negative, the batch first sets @Code to the table's highest code
        // plus one, read WITH(NOLOCK). For example, a highest code of 41 gives 42, and an empty
        // table gives 1. A positive Code is inserted as given.
        var sql = @$"{(entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM Tl_DarkhastTolid WITH(NOLOCK))" : "")}
INSERT INTO Tl_DarkhastTolid(
   Code,
   Name,
   CodeTarafH,
   CodeKala,
   CodePartProperty,
   CodeUnit,
   Qty,
   CodePeigiri,
   RegDateM,
   RegDate,
   DatePeigiriM,
   DatePeigiri,
   DateNiazM,
   DateNiaz,
   Tozihat)
VALUES(
   @Code,
   @ProductName,
   @CorrespondentCode,
   @ProductCode,
   @ProductPropertyCode,
   @UnitCode,
   @Qty,
   @TrackingCode,
   @RegDate,
   @RegDateFa,
   @TrackingDate,
   @TrackingDateFa,
   @RequiredDate,
   @RequiredDateFa,
   @Summary)";
        // Output makes @Code an in-out parameter and copies its final value back into entity.Code,
        // so the caller sees the generated code after the insert.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(Request entity)
    {
        // The registration date columns are not in the SET list, so the dates stored at insert
        // stay unchanged on update.
        var sql = @$"UPDATE Tl_DarkhastTolid 
SET Name = @ProductName,
   CodeTarafH = @CorrespondentCode,
   CodeKala = @ProductCode,
   CodePartProperty = @ProductPropertyCode,
   CodeUnit = @UnitCode,
   Qty = @Qty,
   CodePeigiri = @TrackingCode,
   DatePeigiriM = @TrackingDate,
   DatePeigiri = @TrackingDateFa,
   DateNiazM = @RequiredDate,
   DateNiaz = @RequiredDateFa,
   Tozihat = @Summary
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }
    public async Task DeleteAsync(long code)
    {
        // The code is written into the SQL text as a numeric literal, not bound as a parameter.
        var sql = @$"DELETE Tl_DarkhastTolid WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // The user code comes from the token's login info; -1 is used when there is no login info
        // and is passed as the ToInt default. The key name is "Code", and the table name is the
        // translated label.
        await InsertGeneralLogAsync(description: description,
                                       operationName: operationName,
                                        userCode: ((LoginInfoModel?)_tokenHelper.LoginInfo)?.UserCode.ToInt(-1) ?? -1,
                                       keyValue: keyValue, keyName: nameof(Request.Code), tblName: _translate.GetValue("درخواست تولید"));

    }
}
