namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Validators
{
    using FluentValidation;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands;
    using System.Linq;

    public class CreateContractTypeDetailValidator : AbstractValidator<CreateContractTypeDetailCommand>
    {
        public CreateContractTypeDetailValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The period rule runs on the whole command because it needs the contract type and
            // both ends of the range together. It fails when the repository finds the range not
            // valid for this contract type.
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                var result = await unitOfWork.ContractTypeDetailRepository.IsValidIntervalAsync(c.ContractTypeCode,
                    c.StartYearMonth, c.EndYearMonth
                );

                if (!result)
                {
                    context.AddFailure(translate.InsurRateDuplicateYearMonth);
                }
            });

            // Include is used to add a validator for a property or part of the model.
            Include(new ContractTypeDetailValidator(translate));
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Validators
{
    using FluentValidation;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands;

    public class DeleteContractTypeDetailValidator : AbstractValidator<DeleteContractTypeDetailCommand>
    {
        public DeleteContractTypeDetailValidator(ITranslate translate)
        {
            // Zero and negative codes are rejected before the repository delete is called.
            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد جزییات قرارداد وارد نشده"));
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Validators
{
    using FluentValidation;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands;

    public class UpdateContractTypeDetailValidator : AbstractValidator<UpdateContractTypeDetailCommand>
    {
        public UpdateContractTypeDetailValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Code must be positive, because the update command builds the entity with this code
            // to find the row it replaces.
            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد جزییات قرارداد وارد نشده است"));

            // The period check runs only when Code is positive. This avoids a repository call with
            // a missing key. The code passed in lets the repository ignore the row being edited
            // when it compares periods.
            When(c => c.Code > 0, () =>
            {
                RuleFor(c => c).CustomAsync(async (c, context, token) =>
                {
                    var result = await unitOfWork.ContractTypeDetailRepository.IsValidIntervalAsync(c.ContractTypeCode, c.StartYearMonth, c.EndYearMonth, c.Code);

                    if (!result)
                    {
                        context.AddFailure(translate.InsurRateDuplicateYearMonth);
                    }
                });
            });

            // Include is used to add a validator for a property or part of the model.
            Include(new ContractTypeDetailValidator(translate));
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Responses;

    /// <summary>
    /// The query takes FilterModel paging and filters plus an optional contract type.
    /// </summary>
    public class GetAllContractTypeDetailQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ContractTypeDetailDto>>>
	{
		public int? ContractTypeCode { get; set; }
	}

    /// <summary>
    /// GetAllContractTypeDetailQueryHandler
    /// </summary>
    internal sealed class GetAllContractTypeDetailQueryHandler : IRequestHandler<GetAllContractTypeDetailQuery, BaseCommandResponse<ResultSet<ContractTypeDetailDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllContractTypeDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ContractTypeDetailDto>>> Handle(GetAllContractTypeDetailQuery request, CancellationToken cancellationToken)
        {
            // A null ContractTypeCode is passed on unchanged, and the repository decides how to
            // treat it. Paging and sorting come from FilterModel.
            ResultSet<ContractTypeDetailDto> results = await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.GetAllAsync(request.ContractTypeCode, request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<ContractTypeDetailDto>>
            {
                Data = results
            };
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
    using RENNOTIA.Valtelix.Application.Responses;

    public class GetContractTypeDetailQuery : IRequest<BaseCommandResponse<ContractTypeDetailDto>>
    {
        public long Code { get; set; }
    }

    /// <summary>
    /// GetContractTypeDetailQueryHandler
    /// </summary>
    internal sealed class GetContractTypeDetailQueryHandler : IRequestHandler<GetContractTypeDetailQuery, BaseCommandResponse<ContractTypeDetailDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetContractTypeDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ContractTypeDetailDto>> Handle(GetContractTypeDetailQuery request, CancellationToken cancellationToken)
        {
            // Data holds whatever the repository returns for this code.
            ContractTypeDetailDto result = await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.GetAsync(request.Code);
            return new BaseCommandResponse<ContractTypeDetailDto>
            {
                Data = result
            };
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
    using RENNOTIA.Valtelix.Application.Responses;
    using System;
    using Utils;

    /// <summary>
    /// CreateContractTypeDetailCommand
    /// </summary>
    public class CreateContractTypeDetailCommand : ContractTypeDetailParamDto, IRequest<BaseCommandResponse<long>>
    {
    }

    /// <summary>
    /// CreateContractTypeDetailCommandHandler
    /// </summary>
    internal sealed class CreateContractTypeDetailCommandHandler : IRequestHandler<CreateContractTypeDetailCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateContractTypeDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateContractTypeDetailCommand request, CancellationToken cancellationToken)
        {
            // The last argument is null because the storage layer assigns the code. entity.Code is
            // read after InsertAsync, so it must stay after the insert to return the new key.
            Domain.Entities.Salary.ContractTypeDetail entity = new Domain.Entities.Salary.ContractTypeDetail(
                request.StartYearMonth,
				request.EndYearMonth,
				request.QtyHour,
				request.QtyChild,
				request.PremiumTaxExemption,
				request.ExemptionPart,
				request.ExemptionTotal,
				request.ExtWorkDividedBy,
				request.ShiftWorkDividedBy,
				request.HolidayWorkDividedBy,
				request.AbsenceDividedBy,
				request.FridayWorkDividedBy,
				request.ExtWorkMultipliedBy,
				request.ShiftWorkMultipliedBy,
				request.HolidayWorkMultipliedBy,
				request.AbsenceMultipliedBy,
				request.FridayWorkMultipliedBy,
				request.PersonnelInsuranceCoefficient,
				request.EmployerInsuranceCoefficient,
				request.UnemploymentInsuranceCoefficient,
				request.MaxDailyInsuranceAmount,
				request.MaxNewYearRewardAmount,
				request.TaxPercentOfTotal,
				request.TaxCalculationMethod,
				request.ContractTypeCode,
                request.Summary,
                DateTime.Now.GetSystemDate(),
                null
            );

            await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.InsertAsync(entity);
            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = _translate.GetValue("جزییات قرارداد با موفقیت ثبت شد")
            };
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.Responses;

    /// <summary>
    /// DeleteContractTypeDetailCommand
    /// </summary>
    public class DeleteContractTypeDetailCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    /// <summary>
    /// DeleteContractTypeDetailCommandHandler
    /// </summary>
    internal sealed class DeleteContractTypeDetailCommandHandler : IRequestHandler<DeleteContractTypeDetailCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteContractTypeDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteContractTypeDetailCommand request, CancellationToken cancellationToken)
        {
            // Data is true whenever DeleteAsync returns without throwing. Nothing shown checks
            // that a row was actually removed.
            await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.DeleteAsync(request.Code);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("جزییات قرارداد با موفقیت حذف شد")
            };
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
    using RENNOTIA.Valtelix.Application.Responses;
    using System;
    using Utils;

    /// <summary>
    /// UpdateContractTypeDetailCommand
    /// </summary>
    public class UpdateContractTypeDetailCommand : ContractTypeDetailParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    /// <summary>
    /// UpdateContractTypeDetailCommandHandler
    /// </summary>
    internal sealed class UpdateContractTypeDetailCommandHandler : IRequestHandler<UpdateContractTypeDetailCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateContractTypeDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateContractTypeDetailCommand request, CancellationToken cancellationToken)
        {
            // A new entity carrying request.Code replaces every field of the stored row. A field
            // left out of the request overwrites the stored value with its default.
            Domain.Entities.Salary.ContractTypeDetail entity = new Domain.Entities.Salary.ContractTypeDetail(
                request.StartYearMonth,
				request.EndYearMonth,
				request.QtyHour,
				request.QtyChild,
				request.PremiumTaxExemption,
				request.ExemptionPart,
				request.ExemptionTotal,
				request.ExtWorkDividedBy,
				request.ShiftWorkDividedBy,
				request.HolidayWorkDividedBy,
				request.AbsenceDividedBy,
				request.FridayWorkDividedBy,
				request.ExtWorkMultipliedBy,
				request.ShiftWorkMultipliedBy,
				request.HolidayWorkMultipliedBy,
				request.AbsenceMultipliedBy,
				request.FridayWorkMultipliedBy,
				request.PersonnelInsuranceCoefficient,
				request.EmployerInsuranceCoefficient,
				request.UnemploymentInsuranceCoefficient,
				request.MaxDailyInsuranceAmount,
				request.MaxNewYearRewardAmount,
				request.TaxPercentOfTotal,
				request.TaxCalculationMethod,
				request.ContractTypeCode,
                request.Summary,
                DateTime.Now.GetSystemDate(),
                request.Code
            );

            await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.UpdateAsync(entity);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("جزییات قراداد با موفقیت ویرایش شد")
            };
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Salary.BankDisk.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.BankDisk;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
    using RENNOTIA.Valtelix.Application.Responses;
    using Utils;

    /// <summary>
    /// Date is expected with slashes. Only its last 8 characters are used.
    /// </summary>
    public class GetBankDiskQuery : IRequest<BaseCommandResponse<BankDiskDto>>
    {
        public long SummaryFormCode { get; set; }

        public long BankCode { get; set; }

        public string AccountNumber { get; set; }

        public string Date { get; set; }

        public string FieldName { get; set; }
    }
    /// <summary>
    /// The handler builds the salary transfer file lines for one summary form and returns them
    /// together with the source rows.
    /// </summary>
    internal sealed class GetBankDiskQueryHandler : IRequestHandler<GetBankDiskQuery, BaseCommandResponse<BankDiskDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public GetBankDiskQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<BankDiskDto>> Handle(GetBankDiskQuery request, CancellationToken cancellationToken)
        {
            ResultSet<WageReceiptBankDto> result = await _unitOfWorkContext.GetUnitOfWork().WageReceiptRepository.GetBankInfoBySummaryFormAsync(request.SummaryFormCode, request.FieldName);
            // A receipt with no account number cannot become a bank row, so the whole file is
            // refused rather than sending a partial transfer. The check runs on every row before
            // any amount is changed.
            if (result.Result.Any(x => x.AccountNumber.IsEmpty()))
            {
                throw new ApplicationException(_translate.BankDisketNotPersonnelAccount);
            }
            // For "totalamount" the amount paid into the account is the total minus the calculated
            // tax. For example 50,000,000 with 4,500,000 tax is sent as 45,500,000. Any other
            // field name sends the amount as the repository returned it.
            if (request.FieldName.ToLower() == "totalamount")
                foreach (var item in result.Result)
                {
                    item.Amount = item.Amount - item.CalculatedTaxAmount;
                }

            // The caller's account number goes only into the header, while body rows use each
            // person's own account number.
            var formatedList = ConvertToBankFormat(result.Result, request.BankCode, request.Date, request.AccountNumber);
            return new BaseCommandResponse<BankDiskDto>
            {
                Data = new BankDiskDto()
                {
                    FormatedList = formatedList,
                    List = result
                }
            };
        }

        private List<string> ConvertToBankFormat(IEnumerable<WageReceiptBankDto> wageReceiptBanks, long bankCode, string date, string accountNo)
        {
            var wageReceiptBanksList = wageReceiptBanks.ToList();
            // Keeps the last 8 characters of the date and drops the slashes. For example
            // "1402/05/01" gives "02/05/01" and then "020501". A null date stays null, so the
            // header has an empty date field.
            date = date != null ? date.Right(8).Replace("/", "") : null;
            List<string> result = new List<string>();
            // The header record count is the number of body rows written below. It is taken before
            // any row is built so that both always describe the same list.
            string first = (wageReceiptBanksList.Count).ToString();
            // The header total is the sum of the Amount values that go into the body rows. When
            // FieldName is "totalamount", the tax has already been subtracted, so the total
            // matches the rows and not the raw amounts.
            string second = wageReceiptBanksList.Sum(c => c.Amount).ToString();

            // Add header (اطلاعات سربرگ)
            string headerString;
            // Each bank expects its own header layout. PadLeft widths are minimum widths and do
            // not cut a longer value. For Mellat, 3 rows totalling 1500 give "O <date>
            // 000000001500 00003 0 <account> 0".
            switch (bankCode)
            {
                case 1: // Mellat
                    headerString = "O " + date + " " + second.PadLeft(12, '0') + " " + first.PadLeft(5, '0') + " 0 " + accountNo + " 0";
                    break;
                case 2: // Saderat
                    headerString = first.PadLeft(10, '0') + second.PadLeft(15, '0');
                    break;
                case 3: // Parsian
                    headerString = accountNo + "," + first.PadLeft(5, '0') + "," + second.PadLeft(20, '0');
                    break;
                case 4: // Refah
                    headerString = "N " + first + " " + accountNo + " " + second;
                    break;
                // An unknown bank code still produces one empty header line and one empty body
                // line per row. The list therefore keeps the row count but carries no data.
                default:
                    headerString = "";
                    break;
            }

            result.Add(headerString);

            // i starts at 1 because Mellat rows carry a 1-based sequence number. The list index is
            // always i - 1.
            for (int i = 1; i <= wageReceiptBanksList.Count; i++)
            {
                string bodyString;
                switch (bankCode)
                {
                    case 1: // Mellat
                        // Mellat row: a 5-digit sequence number, the account padded to 16 digits
                        // and the amount padded to 12 digits. An account longer than 16 digits is
                        // written whole and is not cut.
                        bodyString = i.ToString().PadLeft(5, '0') + " " + wageReceiptBanksList[i - 1].AccountNumber.PadLeft(16, '0') + " " + wageReceiptBanksList[i - 1].Amount.ToString().PadLeft(12, '0') + " 0";
                        break;
                    case 2: // Saderat
                        // Saderat row: the account is padded and then cut to its last 10
                        // characters, so it is always exactly 10 wide. For example "1234567890123"
                        // becomes "4567890123". The amount is padded to at least 15 digits.
                        bodyString = wageReceiptBanksList[i - 1].AccountNumber.PadLeft(10, '0').Right(10) + wageReceiptBanksList[i - 1].Amount.ToString().PadLeft(15, '0'); ;
                        break;
                    case 3: // Parsian
                        // Parsian row: the account is forced to exactly 13 characters in the same
                        // way, then comes a comma and the amount padded to 15 digits.
                        bodyString = wageReceiptBanksList[i - 1].AccountNumber.PadLeft(13, '0').Right(13) + "," + wageReceiptBanksList[i - 1].Amount.ToString().PadLeft(15, '0'); ;
                        break;
                    case 4: // Refah
                        // Refah rows are space-separated with no padding, so the field widths vary
                        // from row to row.
                        bodyString = wageReceiptBanksList[i - 1].AccountNumber + " " + wageReceiptBanksList[i - 1].Amount;
                        break;
                    default:
                        bodyString = "";
                        break;
                }

                result.Add(bodyString);
            }

            return result;
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.WorkFlow.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Responses;

    public class GetActiveButtonQuery : IRequest<BaseCommandResponse<IEnumerable<ActiveButton>>>
    {
        public string btnState { get; set; }
    }

    /// <summary>
    /// GetActiveButtonQueryHandler
    /// </summary>
    internal sealed class GetActiveButtonQueryHandler : IRequestHandler<GetActiveButtonQuery, BaseCommandResponse<IEnumerable<ActiveButton>>>
    {
        public GetActiveButtonQueryHandler()
        {
        }

        public async Task<BaseCommandResponse<IEnumerable<ActiveButton>>> Handle(GetActiveButtonQuery request, CancellationToken cancellationToken)
        {
            // btnState is a list of state names separated by underscores. A null btnState throws
            // here. An empty btnState gives one empty part, which matches no button.
            var allState = request.btnState.Split('_');
            var result = new List<ActiveButton>();
            // Temporary save and abort are always offered, whatever the states are. A state that
            // names one of them adds it a second time.
            result.AddRange(new[]{ActiveButton.temporarysave,ActiveButton.abort});
            foreach (var state in allState)
            {
                // Hyphens are removed before matching, so a state such as "final-save" can match a
                // button named finalsave. Parts that match no button are skipped silently.
                var find = GetData<ActiveButton>(state.Replace("-",""));
                if(find.HasValue)
                    result.Add(find.Value);
            }

            return new BaseCommandResponse<IEnumerable<ActiveButton>>
            {
                Data = result
            };
        }

        public T? GetData<T>(string key) where T : struct
        {
            // Matching ignores case. Enum.TryParse also accepts numeric text, so a part such as
            // "3" becomes whatever button has that value, even if 3 is not a defined value.
            if (Enum.TryParse(typeof(T), key, true, out var result))
            {
                return (T)result;
            }
            return null;
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs;
    using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Responses;

    public class GetAllPointOfSaleQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>>
    {
    }

    /// <summary>
    /// GetAllPointOfSaleQueryHandler
    /// </summary>
    internal sealed class GetAllPointOfSaleQueryHandler : IRequestHandler<GetAllPointOfSaleQuery, BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllPointOfSaleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>> Handle(GetAllPointOfSaleQuery request, CancellationToken cancellationToken)
        {
            // Filter, sort and page number are passed through unchanged. The result holds one page
            // of headers.
            ResultSet<PointOfSaleHeaderDto> results = await _unitOfWorkContext.GetUnitOfWork().PointOfSaleRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>
            {
                Data = results
            };
        }
    }
}
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.DTOs;
    using RENNOTIA.Valtelix.Application.Responses;

    /// <summary>
    /// GetPointOfSaleItemsQuery
    /// </summary>
    public class GetPointOfSaleItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
    {
    }
}
