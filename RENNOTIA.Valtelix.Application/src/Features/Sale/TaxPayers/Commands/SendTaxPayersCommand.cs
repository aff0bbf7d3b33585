/*
 * Sends a batch of invoices to a tax service picked by SendType and returns that service's
 * per-invoice results unchanged. The handler only chooses a service and the fields to forward, and
 * does no validation itself. The validator in the same file rejects a missing or empty invoice
 * list and an out-of-range SendType. Only when SendType is valid does it check the fields that the
 * Direct and Keysan routes require.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Commands
{
    public class SendTaxPayersCommand : IRequest<BaseCommandResponse<List<SendInvoiceResultDto>>>
    {
        public List<TaxHeader> Invoices { get; set; }
        public string MemoryId { get; set; }
        public string PrivateKey { get; set; }
        public string TaxApi { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public TaxSendType SendType { get; set; }
    }

    public sealed class SendTaxPayersCommandHandler :
        IRequestHandler<SendTaxPayersCommand, BaseCommandResponse<List<SendInvoiceResultDto>>>
    {
        private readonly ITaxDirectService _taxDirectService;
        private readonly ITaxKeysanService _taxKeysanService;
        private readonly ITaxTaxaService _taxTaxaService;
        private readonly ITranslate _translate;

        public SendTaxPayersCommandHandler(ITaxDirectService taxDirectService,
            ITaxKeysanService taxKeysanService,
            ITaxTaxaService taxTaxaService, ITranslate translate)
        {
            _taxDirectService = taxDirectService;
            _taxKeysanService = taxKeysanService;
            _taxTaxaService = taxTaxaService;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<List<SendInvoiceResultDto>>> Handle(SendTaxPayersCommand request,
            CancellationToken cancellationToken)
        {
            var result = new BaseCommandResponse<List<SendInvoiceResultDto>>();

            // Direct sends the memory id, private key and API address. Taxa passes MemoryId
            // through DecodeStringDotNet and sends it with the API address, user name and
            // password. The final else catches every other SendType, Keysan included, and sends
            // only the API address and credentials. Each branch assigns result, so the initial
            // empty response is never returned.
            if (request.SendType == TaxSendType.Direct)
                result = await _taxDirectService.SendAsync(request.Invoices, request.MemoryId, request.PrivateKey,
                    request.TaxApi);
            else if (request.SendType == TaxSendType.Taxa)
                result = await _taxTaxaService.SendAsync(request.Invoices, request.MemoryId.DecodeStringDotNet(), request.TaxApi,
                    request.UserName, request.Password);
            else
                result = await _taxKeysanService.SendAsync(request.Invoices, request.TaxApi,
                    request.UserName, request.Password);

            // The returned value is whatever the chosen service produced, including its Error and
            // Message.
            return result;
        }
    }


    public class SendTaxPayersCommandValidator : AbstractValidator<SendTaxPayersCommand>
    {
        public SendTaxPayersCommandValidator(ITranslate translate)
        {
            RuleFor(t => t.Invoices).NotEmpty().WithMessage(translate.GetValue("لیست اسناد وارد نشده"));
            // Cascade Stop halts this chain at a failed IsInEnum, and DependentRules run only when
            // the SendType rule passed. As a result, the field checks never see an undefined enum
            // value.
            RuleFor(t => t.SendType).Cascade(CascadeMode.Stop)
                .IsInEnum().WithMessage(translate.GetValue("نحوه ارسال صورتحساب معتبر نیست"))
                .DependentRules(() =>
                {
                    // Validates the whole command so that several failures for one route can be
                    // added together. Taxa, and any other valid value besides Direct and Keysan,
                    // gets no field checks here.
                    RuleFor(t => t).Custom((command, context) =>
                    {
                        if (command.SendType == TaxSendType.Direct)
                        {
                            // Each missing field adds its own failure, so a Direct command lacking
                            // both a memory id and a private key reports two messages.
                            if (command.MemoryId.IsEmpty())
                                context.AddFailure(translate.GetValue("شناسه یکتای حافظه مالیاتی نمی تواند خالی باشد"));

                            if (command.PrivateKey.IsEmpty())
                                context.AddFailure(translate.GetValue("کلید خصوصی نمی تواند خالی باشد"));
                        }
                        else if (command.SendType == TaxSendType.Keysan)
                        {
                            // For Keysan, the API address, UserName and Password are each checked
                            // separately, matching the three values its send call uses.
                            if (command.TaxApi.IsEmpty())
                                context.AddFailure(translate.GetValue("آدرس وب سرویس نمی تواند خالی باشد"));

                            if (command.UserName.IsEmpty())
                                context.AddFailure(translate.GetValue("کلید دسترسی یا توکن نمی تواند خالی باشد"));

                            if (command.Password.IsEmpty())
                                context.AddFailure(translate.GetValue("کلید خصوصی نمی تواند خالی باشد"));

                        }
                    });
                });

        }
    }
}
