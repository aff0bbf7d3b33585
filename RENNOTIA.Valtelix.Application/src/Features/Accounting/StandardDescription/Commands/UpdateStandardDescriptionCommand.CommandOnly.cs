/*
 * Adds the target record's Code to the inherited summary and subsidiary account fields of a
 * standard description.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public class UpdateStandardDescriptionCommand : StandardDescriptionParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
