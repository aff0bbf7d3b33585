/*
 * Asks an external wallet API, whose base address comes from configuration, to send a
 * transfer-confirmation SMS. The request body carries the wallet key, score, target mobile number,
 * caller parameter, payment flag and connection id.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Services
{
    using Microsoft.Extensions.Configuration;
    using RENNOTIA.Valtelix.Application.Contracts.IServices;
    using Utils;

    public sealed class WalletService : IWalletService
    {
        /// <summary>
        /// Queried each time the SendConfirmationSms URL is read, so the URL is not cached.
        /// </summary>
        private readonly IConfiguration _configuration;

        public WalletService(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Address of the wallet service, from Configuration:WalletAddress.
        /// </summary>
        private string SendConfirmationSms => _configuration.GetSection("Configuration")["WalletAddress"] + "/api/wallet/sendtransferconfirmationsms";

        public async Task SendConfirmationSmsAsync(string walletKey, int score, string correspondentMobileNo, string connectionId, string param,bool isPayment)
        {
            try
            {
                // The anonymous object's property names become the body field names, with source
                // fixed; errors from TeamTools propagate to the caller.
                await TeamTools.ExecuteWebApiAsync<string>(SendConfirmationSms, new
                {
                    walletkey = walletKey,
                    score,
                    source = "gheyas",
                    ToMobileNo =correspondentMobileNo,
                    param,
                    isPayment,
                    connectionId
                });
            }
            catch
            {
                throw;
            }
        }
    }
}
