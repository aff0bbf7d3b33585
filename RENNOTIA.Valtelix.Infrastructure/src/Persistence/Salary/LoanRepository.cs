/*
 * Stores loans in the Loan table and their installments in LoanInstallment, linked by LoanCode and
 * kept in step on every insert, update and delete. An installment counts as paid once it has a
 * WageReceiptCode or IsManualPayment is set. ReturnPaidInstallmentAsync and
 * UpdateManualSettlementStateAsync move installments between those states. GetAsync returns a loan
 * together with its installments.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;
internal sealed class LoanRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), ILoanRepository
{
    public async Task InsertAsync(Loan entity)
    {
        var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Loan ) " : "") +
                  """
                  INSERT INTO Loan(
                     Code,
                     LoanTypeCode,
                     PersonnelCode,
                     LoanAmount,
                     CommissionAmount,
                     StartDateLocal,
                     InstallmentAmount)
                  VALUES (
                     @Code,
                     @LoanTypeCode,
                     @PersonnelCode,
                     @LoanAmount,
                     @CommissionAmount,
                     @StartDateLocal,
                     @InstallmentAmount)
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
        // This must run after the loan insert, because the installments need entity.Code, which
        // the Output binding has just filled in when SQL chose the code.
        await InsertLoanInstallmentAsync(entity.LoanInstallments, entity.Code);
    }

    public async Task UpdateAsync(Loan entity)
    {
        var sql = """
                  UPDATE Loan
                  SET LoanTypeCode = @LoanTypeCode,
                      PersonnelCode = @PersonnelCode,
                      LoanAmount = @LoanAmount,
                      CommissionAmount = @CommissionAmount,
                      StartDateLocal = @StartDateLocal,
                      InstallmentAmount = @InstallmentAmount
                  WHERE Code = @Code
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        // Stale installments are deleted first, keeping only codes still on the entity. Running
        // this after the insert would also remove the new rows, whose codes are not in the kept
        // list. If no installment has a positive Code, the NOT IN clause is dropped and every
        // installment of the loan is deleted.
        await DeleteLoanInstallmentAsync(entity.Code, entity.LoanInstallments.Where(x => x.Code > 0).Select(x => x.Code));
        // Installments with Code 0 are new and get inserted; those with a positive Code are
        // updated in place on the next line.
        await InsertLoanInstallmentAsync(entity.LoanInstallments.Where(x => x.Code == 0), entity.Code);
        await UpdateLoanInstallmentAsync(entity.LoanInstallments.Where(x => x.Code > 0));

    }

    /// <summary>
    /// Marking sets IsManualPayment to 1 and unmarking sets it to NULL, which the installment query
    /// reads as 0. The row must belong to the given loan and have no WageReceiptCode, so an
    /// installment paid through a wage receipt stays unchanged.
    /// </summary>
    public async Task UpdateManualSettlementStateAsync(bool isSettled, long installmentCode, long code)
    {
        var sql = $"""
                   UPDATE LoanInstallment 
                   SET IsManualPayment = {(isSettled ? "1" : "NULL")}  
                   WHERE Code = {installmentCode}
                      AND LoanCode = {code}
                      AND WageReceiptCode IS NULL
                   """;


        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteAsync(long code)
    {
        // Installments are removed first so no LoanInstallment row is left pointing at the deleted
        // loan code.
        await DeleteLoanInstallmentAsync(code);

        var sql = $"DELETE FROM Loan WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<LoanDetailDto> GetAsync(long code)
    {
        var sql = GetSql(code);

        var loan = await _connectionContext.QueryFirstOrDefaultAsync<LoanDto>(sql);
        // Both queries run even when no loan exists, which gives a detail object with a null Loan
        // and an empty installment list.
        var installments = await GetLoanInstallmentAsync(code);

        return new LoanDetailDto
        {
            Loan = loan,
            Installments = installments
        };

    }

    public async Task<ResultSet<LoanDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = GetSql();

        return await GetAllAsync<LoanDto>(sql,filter,pageNo,sort);
    }

    public async Task ReturnPaidInstallmentAsync(long wageReceiptCode)
    {
        // Detaches every installment paid by this wage receipt. Each one shows as unpaid again
        // unless manually flagged, and counts toward RemainedAmount once more.
        var sql = $"UPDATE LoanInstallment SET WageReceiptCode = NULL WHERE WageReceiptCode = {wageReceiptCode}";
            
        await _connectionContext.ExecuteAsync(sql);
    }


    public async Task<bool> HasLinkLoanTypeAsync(int loanTypeCode)
    {
        var sql = $"SELECT COUNT(*) FROM Loan WHERE LoanTypeCode = {loanTypeCode}";
            
        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
    }

    public async Task<bool> HasLinkPersonnelAsync(long correspondentCode)
    {
        var sql = $"SELECT COUNT(*) FROM Loan WHERE PersonnelCode = {correspondentCode}";
            
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    private async Task<IEnumerable<LoanInstallmentDto>> GetLoanInstallmentAsync(long code)
    {
        // IsManualPayment NULL is reported as 0. State takes the first label only when there is
        // neither a wage receipt nor a manual flag, and the second label otherwise.
        var sql =$"""
                   SELECT Code,
                       LoanCode,
                       DateLocal,
                       Amount,
                       WageReceiptCode,
                       IsManualPayment = ISNULL(IsManualPayment,0),
                       State= 
                           CASE 
                               WHEN WageReceiptCode IS NULL AND ISNULL(IsManualPayment,0) = 0 THEN N'پرداخت نشده' 
                               ELSE N'پرداخت شده' 
                           END 
                   FROM LoanInstallment 
                   WHERE LoanCode={code}
                   """;

        return await _connectionContext.QueryAsync<LoanInstallmentDto>(sql);
    }

    private async Task InsertLoanInstallmentAsync(IEnumerable<LoanInstallment> entity, long code)
    {
        var sql =
            $"""
             INSERT INTO LoanInstallment(
                LoanCode,
                DateLocal,
                Amount)
             VALUES ({code},
                @DateLocal,
                @Amount)
             """;

        // The sequence is passed as the parameter object, so each installment supplies its own
        // @DateLocal and @Amount while LoanCode is fixed to the given loan code.
        await _connectionContext.ExecuteAsync(sql, entity);
    }

    private async Task UpdateLoanInstallmentAsync(IEnumerable<LoanInstallment> entity)
    {
        var sql = """
                  UPDATE LoanInstallment
                  SET DateLocal = @DateLocal,
                      Amount = @Amount
                  WHERE Code = @Code
                  """;

        await _connectionContext.ExecuteAsync(sql, entity);
    }

    private async Task DeleteLoanInstallmentAsync(long loanCode,IEnumerable<long>? items = null)
    {
        // With items 4 and 7 the clause becomes AND Code NOT IN (4,7), and only the loan's other
        // installments are deleted. With null or empty items, all of the loan's installments are
        // deleted.
        var sql = $"""
                   DELETE FROM LoanInstallment 
                   WHERE LoanCode = {loanCode}
                      {(items?.Count() > 0 ? "AND Code NOT IN (" + items.Join(",") + ")" : "")}
                   """;

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// RemainedAmount sums only installments without a WageReceiptCode, whatever IsManualPayment
    /// holds. A loan with no such installments gets NULL through the LEFT JOIN. The personnel name
    /// comes from TarafHV joined through ED_Personel on the same code, and StartDate repeats
    /// StartDateLocal.
    /// </summary>
    private string GetSql(long? code = null) => $"""
                                                 SELECT Code = Vm.Code,
                                                    LoanTypeName = vt.Name,
                                                    RemainedAmount = SumRemainedAmount,
                                                    PersonnelName = H.FullNameFamil,
                                                    PersonnelCode = Vm.PersonnelCode,
                                                    LoanAmount,
                                                    InstallmentAmount,
                                                    StartDateLocal,
                                                    StartDate = StartDateLocal,
                                                    LoanTypeCode,
                                                    CommissionAmount
                                                 FROM Loan Vm 
                                                 LEFT JOIN ED_Personel K ON K.Code = Vm.PersonnelCode
                                                 LEFT JOIN TarafHV H ON H.Code = K.Code
                                                 LEFT JOIN LoanType Vt ON Vt.Code = Vm.LoanTypeCode  
                                                 LEFT JOIN (
                                                    SELECT 
                                                        LoanCode,
                                                        SumRemainedAmount = SUM(Amount) 
                                                    FROM LoanInstallment 
                                                    WHERE WageReceiptCode IS NULL     			  
                                                    GROUP BY LoanCode  		  
                                                    )Sm ON Sm.LoanCode = Vm.Code
                                                 WHERE 1=1
                                                    {(code != null? $"AND Vm.Code={code}" : "")}
                                                 """;
}
