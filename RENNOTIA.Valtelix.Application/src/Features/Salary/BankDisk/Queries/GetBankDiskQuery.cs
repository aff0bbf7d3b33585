/*
 * Builds a salary payment file for a bank from a summary form's wage receipts. Handle loads each
 * person's account number and the amount for the chosen field, and refuses the whole set if any
 * account number is empty. For "totalamount" it subtracts the calculated tax. ConvertToBankFormat
 * then writes a header line holding the row count and total, followed by one line per receipt in
 * the layout chosen by bankCode 1 to 4. Any other code gives empty lines. The response carries
 * both the formatted lines and the loaded list.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.BankDisk.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.BankDisk;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
    using RENNOTIA.Valtelix.Application.Responses;
    using Utils;

    public class GetBankDiskQuery : IRequest<BaseCommandResponse<BankDiskDto>>
    {
        public long SummaryFormCode { get; set; }

        public long BankCode { get; set; }

        public string AccountNumber { get; set; }

        public string Date { get; set; }

        public string FieldName { get; set; }
    }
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
            // The check runs before any amount is changed or any line is formatted.
            if (result.Result.Any(x => x.AccountNumber.IsEmpty()))
            {
                throw new ApplicationException(_translate.BankDisketNotPersonnelAccount);
            }
            // The comparison ignores case. The net amount is written back into the loaded items,
            // so both List and the file lines show it: an amount of 1,000,000 with tax of 90,000
            // becomes 910,000.
            if (request.FieldName.ToLower() == "totalamount")
                foreach (var item in result.Result)
                {
                    item.Amount = item.Amount - item.CalculatedTaxAmount;
                }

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
            // A null date stays null, and the Mellat header then holds an empty date field between
            // its spaces.
            date = date != null ? date.Right(8).Replace("/", "") : null;
            List<string> result = new List<string>();
            // first is the row count and second is the sum of the amounts after any tax deduction.
            // Each bank's layout then zero-pads them to its own widths.
            string first = (wageReceiptBanksList.Count).ToString();
            string second = wageReceiptBanksList.Sum(c => c.Amount).ToString();

            // Add header (اطلاعات سربرگ)
            string headerString;
            // For example, bankCode 2 with 3 rows totalling 4500 gives "0000000003" followed by
            // "000000000004500". PadLeft never shortens a value, so a longer count or total widens
            // its field.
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
                default:
                    headerString = "";
                    break;
            }

            result.Add(headerString);

            // i starts at 1, so the Mellat rows carry a five-digit sequence of 00001, 00002 and so
            // on, while item i-1 supplies the receipt. Refah writes the account and amount
            // unpadded, separated by a space.
            for (int i = 1; i <= wageReceiptBanksList.Count; i++)
            {
                string bodyString;
                switch (bankCode)
                {
                    case 1: // Mellat
                        bodyString = i.ToString().PadLeft(5, '0') + " " + wageReceiptBanksList[i - 1].AccountNumber.PadLeft(16, '0') + " " + wageReceiptBanksList[i - 1].Amount.ToString().PadLeft(12, '0') + " 0";
                        break;
                    case 2: // Saderat
                        bodyString = wageReceiptBanksList[i - 1].AccountNumber.PadLeft(10, '0').Right(10) + wageReceiptBanksList[i - 1].Amount.ToString().PadLeft(15, '0'); ;
                        break;
                    case 3: // Parsian
                        bodyString = wageReceiptBanksList[i - 1].AccountNumber.PadLeft(13, '0').Right(13) + "," + wageReceiptBanksList[i - 1].Amount.ToString().PadLeft(15, '0'); ;
                        break;
                    case 4: // Refah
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
