/*
 * Defines the MediatR request for editing a treasury document: it inherits every
 * TreasuryDocumentParamDto field and adds Serial, answering with BaseCommandResponse<bool>.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands
{
    public class UpdateTrsDocumentCommand : TreasuryDocumentParamDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Serial of the existing document this request targets.
        /// </summary>
        public long Serial { get; set; }
    }
}
