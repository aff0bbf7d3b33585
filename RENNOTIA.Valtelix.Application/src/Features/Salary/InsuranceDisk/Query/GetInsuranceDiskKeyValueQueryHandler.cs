/*
 * Builds a key-value view of an insurance disk by sending GetInsuranceDiskQuery through the
 * mediator and reshaping its DSKKAR object with reflection. Each column that Tools.GetColumnNames
 * reports for DSKKAR's runtime type becomes one row, except the id column. A row holds the
 * column's caption, its property name and that property's value as text. The rows are wrapped in a
 * ResultSet whose RecordCount equals the number of rows, and DSKWOR is passed through exactly as
 * the inner query returned it.
 */
using MediatR;
#nullable disable
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceDisk.Query;

internal sealed class GetInsuranceDiskKeyValueQueryHandler : IRequestHandler<GetInsuranceDiskKeyValueQuery, BaseCommandResponse<InsuranceDiskKeyValueDto>>
{
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;

    public GetInsuranceDiskKeyValueQueryHandler(IMediator mediator, ITranslate translate)
    {
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<InsuranceDiskKeyValueDto>> Handle(GetInsuranceDiskKeyValueQuery request, CancellationToken cancellationToken)
    {

        var utils = new Tools(_translate, null, null);
            
        var res = (await _mediator.Send(new GetInsuranceDiskQuery
        {
            SummaryFormCode = request.SummaryFormCode
        }, cancellationToken)).Data;

        // The runtime type, not the declared one, drives both the column list and the property
        // lookups below.
        var type = res.DSKKAR.GetType();

        var columnNames = utils.GetColumnNames(type);

        var result = new List<DSKKARKeyValueDto>();
        
        foreach (var column in columnNames)
        {
            //id(ارزش) باشد نمایش داده نمی شود
            if(column.Key.Equals("id", StringComparison.CurrentCultureIgnoreCase))
              continue;
            // Column keys are used as exact public property names on that type, so each key must
            // match a property for GetValue to have something to read.
            var property = type.GetProperty(column.Key); 
            result.Add(new DSKKARKeyValueDto
            {
                Caption = column.Value,
                Key = column.Key,
                Value = property.GetValue(res.DSKKAR).ToStringEmpty()
            });
        }

        return new BaseCommandResponse<InsuranceDiskKeyValueDto>
        {
            Data = new InsuranceDiskKeyValueDto
            {
                DSKKAR = new ResultSet<DSKKARKeyValueDto>
                {
                    Result = result , RecordCount = result.Count
                },

                DSKWOR = res.DSKWOR
            }
        };
    }
}
