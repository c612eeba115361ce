using ZakazMidador.ZakazExchangeService;

namespace ZakazMidador.Utils
{
    /// <summary>
    /// Client of the 1C exchange service; its endpoint is in App.config.
    /// </summary>
    public static class ZEService
    {
        public static ZakazExchangeServicePortTypeClient GetClient()
        {
            return new ZakazExchangeServicePortTypeClient();
        }
    }
}
