using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

/// <summary>
/// Sets or clears the final state on a batch of invoices. The year always comes from the login,
/// never from the request.
/// </summary>
public class ChangeFactorCertainedStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; } = null!;
    public bool IsCertained { get; set; }
}

internal sealed class ChangeFactorStateCommandHandler : IRequestHandler<ChangeFactorCertainedStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public ChangeFactorStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeFactorCertainedStateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var currentFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        await unitOfWork.BaseFactorRepository.ChangeCertainedStateAsync(request.Serials,
            currentFiscalYear, request.IsCertained);

        // The log is written only after the state change returns.
        await unitOfWork.BaseFactorRepository.InsertLogAsync(
            (request.IsCertained ? _translate.GetValue("تغییر وضعیت اسناد به قطعی") : _translate.GetValue("بازگشت وضعیت اسناد از قطعی")) +
            ":" + request.Serials.Join(","), "edit", currentFiscalYear + ";" + (request.Serials.Count() > 1 ? "" : request.Serials.First()));

        // Data is true whenever no exception was thrown.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(request.IsCertained ? _translate.Format_DocumentsWithSerials_DefinitiveSuccessfully : 
                _translate.Format_DocumentsWithSerials_ReturnDefinitiveSuccessfully, request.Serials.Join(","))
        };
    }
}
