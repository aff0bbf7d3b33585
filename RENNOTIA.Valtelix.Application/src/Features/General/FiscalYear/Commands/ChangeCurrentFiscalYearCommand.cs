/*
 * Switches the user's current fiscal year. The handler loads the year by code and copies its code,
 * name and both dates into the login info. It pushes that login info to the web session, stores
 * the code under the user's "CurrentSalMali" key, reissues the token from it and finally writes a
 * log entry. Every later step reads the updated login info, so the load must come first.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands
{
    public class ChangeCurrentFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }
    internal sealed class ChangeCurrentFiscalYearCommandHandler : IRequestHandler<ChangeCurrentFiscalYearCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;

        public ChangeCurrentFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator,
            ITokenHelper tokenHelper, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(ChangeCurrentFiscalYearCommand request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var loginInfo = _tokenHelper.LoginInfo;

            #region Update Token

            var fiscalYear = await unitOfWork.FiscalYearRepository.GetAsync(request.Code);
            loginInfo.CurrentYear = fiscalYear.Code.ToLong(-1);
            loginInfo.CurrentYearName = fiscalYear.Name;
            // Each date is kept twice, once through ToDateTime and once through GetSystemDate,
            // both taken from the same FromDate and ToDate.
            loginInfo.StartSalMali = fiscalYear.FromDate.ToDateTime();
            loginInfo.EndSalMali = fiscalYear.ToDate.ToDateTime();
            loginInfo.CurrentYearFromDate = fiscalYear.FromDate.GetSystemDate();
            loginInfo.CurrentYearToDate = fiscalYear.ToDate.GetSystemDate();

            await _mediator.Send(new UpdateWebSessionCommand
            {
                LoginInfo = loginInfo
            }, cancellationToken);

            #endregion

            await _mediator.Send(new SetKeyValueCommand
            {
                Key = "CurrentSalMali",
                Value = fiscalYear.Code.ToString(),
                Section = _tokenHelper.LoginInfo.UserCode.ToString()
            }, cancellationToken);

            // The token is reissued only after the session and the stored key are updated, and it
            // uses the same loginInfo object.
            _tokenHelper.ChangeToken(loginInfo);

            // The second argument is empty here, where the create, update and delete handlers pass
            // "Ins", "Edit" and "Del".
            await unitOfWork.FiscalYearRepository.InsertLogAsync(_translate.GetValue("تعویض سال مالی جاری"), "", request.Code.ToString());

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("سال مالی جاری با موفقیت تغییر کرد")
            };
        }
    }
}
