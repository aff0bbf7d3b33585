/*
 * Saves the company's five account code lengths through MediatR. The handler copies the command's
 * values into a new CodeingSetting entity. It then updates the existing row or inserts the first
 * one, and writes a matching log entry in either case. Log titles and the success message go
 * through ITranslate. Range and nesting rules are left to the validator and are not checked here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Commands
{
    /// <summary>
    /// Carries the five code lengths; SetCodeingSettingValidator enforces their ranges and nesting.
    /// </summary>
    public class SetCodeingSettingCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Short values; zero or negative is rejected by the validator.
        /// </summary>
        public short GroupAccountLength { get; set; }
        /// <summary>
        /// Like GroupAccountLength, each of these shorts is copied unchanged into the entity by the
        /// handler.
        /// </summary>
        public short LedgerAccountLength { get; set; }
        public short SubsidiaryAccountLength { get; set; }
        public short DetailAccountGroupLength { get; set; }
        public short DetailAccountLength { get; set; }
     
    }

    internal sealed class SetCodeingSettingCommandHandler : IRequestHandler<SetCodeingSettingCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public SetCodeingSettingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetCodeingSettingCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var entity = new Domain.Entities.Accounting.CodeingSetting
            {
                GroupAccountLength = request.GroupAccountLength,
                LedgerAccountLength = request.LedgerAccountLength,
                SubsidiaryAccountLength = request.SubsidiaryAccountLength,
                DetailAccountGroupLength = request.DetailAccountGroupLength,
                DetailAccountLength = request.DetailAccountLength
            };

            // The company has one row of lengths: the first save makes it, later ones change it.
            if (await unitOfWork.CodeingSettingRepository.IsEntityExistsAsync())
            {
                // The entity carries only the five lengths and no key, so which row gets changed
                // is decided inside UpdateAsync.
                await unitOfWork.CodeingSettingRepository.UpdateAsync(entity);
                // The action code "Upd" here and "Ins" below tell the two paths apart in the log;
                // the third argument is left empty on both.
                await unitOfWork.CodeingSettingRepository.InsertLogAsync(_translate.GetValue("ویرایش تنظیمات کدینگ"), "Upd", "");
            }
            else
            {
                await unitOfWork.CodeingSettingRepository.InsertAsync(entity);
                await unitOfWork.CodeingSettingRepository.InsertLogAsync(_translate.GetValue("ثبت تنظیمات کدینگ"), "Ins", "");
            }

            // Both paths end here with Data set to true; the handler has no branch that returns
            // false.
            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("تنظیمات کدینگ با موفقیت ثبت شد")
            };
        }
    }
}
