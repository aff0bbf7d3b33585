/*
 * Defines the command for creating a cheque opening document; its fields come from
 * ChequeOpeningDocumentParamDto.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
public class CreateChequeOpeningDocumentCommand : ChequeOpeningDocumentParamDto, IRequest<BaseCommandResponse<long>> { }
