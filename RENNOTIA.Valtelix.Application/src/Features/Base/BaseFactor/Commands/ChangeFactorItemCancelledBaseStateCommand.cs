/*
 * A MediatR command that sets the cancelled base-state of a set of factor items. The handler reads
 * the current fiscal year from the login token, passes it with the item codes and the flag to the
 * base-factor repository, and returns true with a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands
{
    public class ChangeFactorItemCancelledBaseStateCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Dereferenced with ! in the handler and handed straight to the repository, so a null
        /// value is not caught here.
        /// </summary>
        public IEnumerable<long>? ItemCodes { get; set; }
        public bool IsCancelled { get; set; }
    }

    internal sealed partial class ChangeFactorItemCancelledBaseStateCommandHandler : IRequestHandler<ChangeFactorItemCancelledBaseStateCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _uof;

        public ChangeFactorItemCancelledBaseStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
        {
            _uof = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
        }
        /// <summary>
        /// Data is always true once the repository call completes; a failure in that call surfaces
        /// as an exception, never as false.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(ChangeFactorItemCancelledBaseStateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _uof.GetUnitOfWork();
            // The year comes from the caller's login rather than the request.
            var currentFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            await unitOfWork.BaseFactorRepository.UpdateItemCancelledBaseStateAsync(request.ItemCodes!, currentFiscalYear, request.IsCancelled);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("وضعیت ابطال مانده مبنا با موفقیت تغییر کرد")
            };
        }
    }
}
