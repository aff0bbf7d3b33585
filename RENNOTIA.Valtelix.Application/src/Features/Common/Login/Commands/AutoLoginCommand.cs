/*
 * Logs the system administrator in automatically, reusing the admin's stored web session when one
 * exists and otherwise creating and storing a new one. Handle finds the admin user and asks
 * GetWebSessionQuery for that user's session. If one is found, it decodes the session's Token back
 * into a TGn_LoginInfo. Otherwise BuildLoginInfoAsync gathers fiscal year, currency, company and
 * coding data through further MediatR queries. The handler then serializes and encodes that result
 * into a new WebSession row tagged with the request's lock serial. Both branches return the login
 * info in Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Queries;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended;
using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.Common.Login.Commands;

public class AutoLoginCommand : IRequest<BaseCommandResponse<TGn_LoginInfo>>
{
    public string LockSerial { get; set; }
}

internal sealed class AutoLoginCommandHandler : IRequestHandler<AutoLoginCommand, BaseCommandResponse<TGn_LoginInfo>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly IMediator mediator;
    public AutoLoginCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.mediator = mediator;
    }
    public async Task<BaseCommandResponse<TGn_LoginInfo>> Handle(AutoLoginCommand request, CancellationToken cancellationToken)
    {
        var valtelixUow = unitOfWorkContext.GetUnitOfWork();
        var databaseName = unitOfWorkContext.GetDatabaseName();

        var systemAdmin = await valtelixUow.UserRepository.GetSystemAdminAsync();

        // The session is looked up by user code only; the request's LockSerial plays no part in
        // the lookup and is only stored on a newly created session.
        var session = (await mediator.Send(new GetWebSessionQuery { UserCode = systemAdmin.Code }, cancellationToken)).Data;
        TGn_LoginInfo loginInfo;

        if (session != null)
        {
            // The Token holds TGn_LoginInfo JSON encoded with CodeStringDotNet, as the other
            // branch writes it, so it is decoded before deserializing. The stored session id is
            // returned as is, not a new one.
            loginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(session.Token.DecodeStringDotNet());
            return new BaseCommandResponse<TGn_LoginInfo> { Data = loginInfo };
        }
        else
        {
            // isAdminUser is passed as true because the user here is the system admin.
            loginInfo = await BuildLoginInfoAsync(mediator, systemAdmin.Code, systemAdmin.Name, true, cancellationToken);
            var loginInfoJson = JsonSerializer.Serialize(loginInfo).CodeStringDotNet();
            // Storing the session is what lets a later call take the first branch; without the
            // insert every call would build a login with a new session id.
            var webSession = new WebSession(loginInfo.SessionId, loginInfoJson, loginInfo.UserCode.ToInt(-1), loginInfo.UserName, databaseName, loginInfo.CompanyName, loginInfo.IsAdminUser, null, null, request.LockSerial);
            await valtelixUow.WebSessionRepository.InsertAsync(webSession);
            return new BaseCommandResponse<TGn_LoginInfo> { Data = loginInfo };
        }
    }

    /// <summary>
    /// Shared with GenerateLoginInfoQueryHandler: the login info of a user for the last active
    /// fiscal year, the base currency, the company and its account coding, and the folder of the
    /// product pictures, under a new session id.
    /// </summary>
    internal static async Task<TGn_LoginInfo> BuildLoginInfoAsync(IMediator mediator, int userCode, string userName, bool isAdminUser, CancellationToken cancellationToken)
    {
        var fiscalYears = (await mediator.Send(new GetAllFiscalYearQuery(), cancellationToken)).Data.Result;
        // First throws when no fiscal year is active. Among active years the latest FromDate wins,
        // so of two active years the one that starts later becomes CurrentYear.
        var lastFiscalYear = fiscalYears
           .Where(x => x.IsActive)
           .OrderByDescending(x => x.FromDate)
           .First();
        var currencyTypes = (await mediator.Send(new GetAllCurrencyTypeQuery(), cancellationToken)).Data.Result;
        // First throws when no currency type has IsBase set; if several do, the first one returned
        // is used.
        var baseCurrency = currencyTypes.Where(x => x.IsBase).First();
        var companyInfo = (await mediator.Send(new GetCompanyInfoQuery
        {
            LoadPicThumb = false
        }, cancellationToken)).Data;
        // coding may be null, and each account length below then falls back to 0.
        var coding = (await mediator.Send(new GetCodeingSettingQuery(), cancellationToken)).Data;
        // The 32 hex digits of a new GUID with the hyphens removed and upper-cased, so each build
        // yields a different session id.
        var sessionId = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
        // CompanyName falls back to OwnerName when Name is empty; StartSalMali and EndSalMali take
        // the chosen fiscal year's FromDate and ToDate.
        return new TGn_LoginInfo
        {
            SessionId = sessionId,
            UserCode = userCode,
            UserName = userName,
            IsAdminUser = isAdminUser,
            CurrentYear = lastFiscalYear.Code,
            CurrentYearName = lastFiscalYear.Name,
            StartSalMali = lastFiscalYear.FromDate,
            EndSalMali = lastFiscalYear.ToDate,
            BaseCurrencyCode = baseCurrency.Code,
            BaseCurrencyName = baseCurrency.Name,
            BaseCurrencyDecimalCount = baseCurrency.DecimalCount,
            CompanyName = companyInfo.Name.IsEmpty() ? companyInfo.OwnerName : companyInfo.Name,
            GroupAccountLength = coding?.GroupAccountLength ?? 0,
            LedgerAccountLength = coding?.LedgerAccountLength ?? 0,
            SubsidiaryAccountLength = coding?.SubsidiaryAccountLength ?? 0,
            DetailAccountGroupLength = coding?.DetailAccountGroupLength ?? 0,
            DetailAccountLength = coding?.DetailAccountLength ?? 0,
            ProductImageFolderPath = "Images/Product" // the web root's folder the UI shows them from (ConstManager.ProductImageFolderPath)
        };
    }
}
