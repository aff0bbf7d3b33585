/*
 * Turns the insurance disk data of one summary form into a caption, key and value list for its
 * DSKKAR part. The handler first sends a GetInsuranceDiskQuery through the mediator. It then reads
 * the runtime type of the returned DSKKAR object, asks Tools for that type's column names and
 * captions, and reads each column's value by reflection. DSKWOR is copied across to the result as
 * returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceDisk.Query;




public class GetInsuranceDiskKeyValueQuery : IRequest<BaseCommandResponse<InsuranceDiskKeyValueDto>>
{
    public long SummaryFormCode { get; set; } = 0;
}

internal sealed class GetInsuranceDiskKeyValueQueryHandler : IRequestHandler<GetInsuranceDiskKeyValueQuery, BaseCommandResponse<InsuranceDiskKeyValueDto>>
{
    private IMediator _mediator;
    private ITranslate _translate;
    public GetInsuranceDiskKeyValueQueryHandler(IMediator mediator, ITranslate translate)
    {
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<InsuranceDiskKeyValueDto>> Handle(GetInsuranceDiskKeyValueQuery request, CancellationToken cancellationToken)
    {
        var _utils = new Tools(_translate, null, null);
        var dataResult = await _mediator.Send(new GetInsuranceDiskQuery { SummaryFormCode = request.SummaryFormCode }, cancellationToken);
        var data = dataResult.Data;
        // GetType gives the runtime type of the object, so properties of a derived DSKKAR type are
        // listed too; a null Data or DSKKAR throws at this point.
        var requestType = data.DSKKAR.GetType();
        var cols = _utils.GetColumnNames(requestType);
        var result = new List<DSKKARKeyValueDto>();
        foreach (var col in cols)
        {
            // The id column is skipped whatever its casing, so Id or ID never appears in the list.
            if (col.Key.Equals("id", StringComparison.CurrentCultureIgnoreCase))
                continue;

            // Each col.Key is used as a property name of the type, so it must match one exactly
            // for GetValue below to work.
            var prop = requestType.GetProperty(col.Key);
            result.Add(new DSKKARKeyValueDto
            {
                Caption = col.Value,
                Key = col.Key,
                Value = prop.GetValue(data.DSKKAR).ToStringEmpty()
            });
        }


        return new BaseCommandResponse<InsuranceDiskKeyValueDto>()
        {
            Data = new InsuranceDiskKeyValueDto
            {
                DSKKAR = new ResultSet<DSKKARKeyValueDto>()
                {
                    Result = result,
                    RecordCount = result.Count
                },
                DSKWOR = data.DSKWOR
            }
        };
    }
}
