/*
 * Stores the SMS gateway settings. The command carries the fields of SmsKeyValueDto, and the
 * handler writes service, user name, password and sender number as four "Sms_" entries in the
 * "Public" section before returning a translated confirmation.
 */
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    /// <summary>
    /// Adds no members; it only joins the DTO's fields to the mediator request contract, so the DTO
    /// shape is what the handler reads.
    /// </summary>
    public class SetSmsKeyValueCommand:SmsKeyValueDto,IRequest<BaseCommandResponse<bool>>
    {
    }
    internal sealed class SetSmsKeyValueCommandHandler : IRequestHandler<SetSmsKeyValueCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetSmsKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            this._translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetSmsKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Values are written as received, with no empty or null substitution here.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_Service", request.Service, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_UserName", request.Username, "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_Password", request.Password, "Public", "");
            // Sms_Tel holds Signature when Service equals "Pars" under case-sensitive string
            // equality, and Tel otherwise; "Pars" stores the signature, while "pars" or any other
            // service stores Tel.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_Tel", request.Service =="Pars" ? request.Signature : request.Tel, "Public", "");
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات پیامک با موفقیت ثبت شد")
            };
        }
    }
    public sealed class SetSmsKeyValueCommandValidator : AbstractValidator<SetSmsKeyValueCommand>
    {
        public SetSmsKeyValueCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        }
    }
}
