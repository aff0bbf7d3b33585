using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

/// <summary>
/// Sets or clears the cancelled-remainder flag on the given items.
/// </summary>
public class ChangeFactorItemCancelledBaseStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> ItemCodes { get; set; } = null!;
    public bool IsCancelled { get; set; }
}

internal sealed class ChangeFactorItemCancelledBaseStateCommandHandler : IRequestHandler<ChangeFactorItemCancelledBaseStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public ChangeFactorItemCancelledBaseStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    /// <summary>
    /// Unlike the final-state change, this writes no log. The same message is returned for both
    /// setting and clearing.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(ChangeFactorItemCancelledBaseStateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The year comes from the login, so only items in the current fiscal year are targeted.
        var currentFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        await unitOfWork.BaseFactorRepository.UpdateItemCancelledBaseStateAsync(request.ItemCodes,
            currentFiscalYear, request.IsCancelled);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("وضعیت ابطال مانده مبنا با موفقیت تغییر کرد")
        };
    }
}
