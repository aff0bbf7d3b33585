/*
 * Defines the pager-range command and its handler. The handler writes FromNumber and ToNumber as
 * the "PagerFromNumber" and "PagerToNumber" entries of the "Public" section and returns a
 * translated confirmation.
 */
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands
{
    /// <summary>
    /// Both bounds are nullable and are stored independently of each other.
    /// </summary>
    public class SetPagerKeyValueCommand:IRequest<BaseCommandResponse<bool>>
    {
        public int? FromNumber { get; set; }
        public int? ToNumber { get; set; }
    }
    internal sealed class SetPagerKeyValueCommandHandler : IRequestHandler<SetPagerKeyValueCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetPagerKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this._unitOfWorkContext = unitOfWorkContext;
            this._translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetPagerKeyValueCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Each value passes through ToStringEmpty before storage, and the two writes are
            // separate awaited calls, From first and then To.
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("PagerFromNumber", request.FromNumber.ToStringEmpty(), "Public", "");
            await unitOfWork.KeyValueRepository.SetKeyValueAsync("PagerToNumber", request.ToNumber.ToStringEmpty(), "Public", "");
            // Data is true once both writes return; the message is a fixed text looked up through
            // _translate.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات پیجر با موفقیت انجام شد")
            };
        }
    }
}
