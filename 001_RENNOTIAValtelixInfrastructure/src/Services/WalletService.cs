namespace RENNOTIA.Valtelix.Infrastructure.Services
{
    using RENNOTIA.Valtelix.Application.Contracts.IServices;
    using Utils;

    public sealed class WalletService : IWalletService
    {
        private string SendConfirmationSms => "https://wallet.example/api/wallet/sendtransferconfirmationsms";

        public async Task SendConfirmationSmsAsync(string walletKey, int score, string correspondentMobileNo, string connectionId, string param,bool isPayment)
        {
            try
            {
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
