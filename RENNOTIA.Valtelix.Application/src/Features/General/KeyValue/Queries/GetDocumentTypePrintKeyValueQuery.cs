/*
 * Reads two print settings for one document type from the Public key-value group and returns them
 * together: a print-after-save flag and a default report value.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetDocumentTypePrintKeyValueQuery : IRequest<BaseCommandResponse<DocumentTypePrintKeyValueDto>>
    {
        public int DocumentTypeCode { get; set; }
    }

    internal sealed class GetDocumentTypePrintKeyValueQueryHandler : IRequestHandler<GetDocumentTypePrintKeyValueQuery, BaseCommandResponse<DocumentTypePrintKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetDocumentTypePrintKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<DocumentTypePrintKeyValueDto>> Handle(GetDocumentTypePrintKeyValueQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The key is the prefix plus the document type code, so code 12 reads
            // PrintAfterSave_12 and each type keeps its own setting.
            var printAfterSaveValue = await unitOfWork.KeyValueRepository.GetValueAsync("PrintAfterSave_" + request.DocumentTypeCode, "Public", "");
            // The raw string goes through the ToBool extension before it is placed in the DTO.
            var printAfterSave = printAfterSaveValue.ToBool();

            // This uses the same code suffix under a second prefix, written exactly as
            // DefultreportPrintAfterSavefa_, so it reads an entry separate from the flag above.
            var defultReportPrintAfterSaveFaValue = await unitOfWork.KeyValueRepository.GetValueAsync("DefultreportPrintAfterSavefa_" + request.DocumentTypeCode, "Public", "");
            var defultReportPrintAfterSaveFa = defultReportPrintAfterSaveFaValue.ToStringEmpty();

            // The response is built directly instead of through Success, so only Data is set and
            // every other response field keeps its default.
            return new BaseCommandResponse<DocumentTypePrintKeyValueDto>()
            {
                Data = new DocumentTypePrintKeyValueDto()
                {
                    PrintAfterSave = printAfterSave,
                    DefultReportPrintAfterSaveFa = defultReportPrintAfterSaveFa
                }
            };
        }
    }
}
