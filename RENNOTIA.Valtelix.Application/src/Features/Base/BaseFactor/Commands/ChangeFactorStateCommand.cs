/*
 * Marks the documents named by the request's serials as certained, or takes them back out of that
 * state, for the current fiscal year taken from the login token. The state change runs first. A
 * log entry with action "edit" and a translated text listing the serials is written next. The
 * handler then returns true with a formatted message naming the serials.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

internal sealed partial class ChangeFactorStateCommandHandler : IRequestHandler<ChangeFactorCertainedStateCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ChangeFactorCertainedStateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var currentFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        // Runs before the log insert, so a throw here leaves no log entry.
        await unitOfWork.BaseFactorRepository.ChangeCertainedStateAsync(request.Serials!,
            currentFiscalYear, request.IsCertained);
        await unitOfWork.BaseFactorRepository.InsertLogAsync(
            (request.IsCertained ?
                _translate.GetValue("تغییر وضعیت اسناد به قطعی")
                : _translate.GetValue("بازگشت وضعیت اسناد از قطعی")) + ":" +
            request.Serials!.Join(","), "edit",
            currentFiscalYear + ";" + (request.Serials!.Count() > 1 ? "" : (object)request.Serials!.First()));

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(request.IsCertained == true ? _translate.Format_DocumentsWithSerials_DefinitiveSuccessfully : _translate.Format_DocumentsWithSerials_ReturnDefinitiveSuccessfully, request.Serials!.Join(","))
        };
    }
}
