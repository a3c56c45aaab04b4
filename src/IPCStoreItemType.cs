namespace RENBEMEX.Common
{
    /// <summary>
    /// Enums define types of Market Data Store
    /// </summary>
    public enum IPCStoreItemType : int
    {
        /// <summary>
        /// ScripStore
        /// </summary>
        ScripStore=0,
        /// <summary>
        /// Multiple Best 5 Touchline Store
        /// </summary>
        MultipleTouchline=1,
        /// <summary>
        /// NEWS
        /// </summary>
        NEWS = 2,
        /// <summary>
        /// GlobalIndicesNContract
        /// </summary>
        GlobalIndicesNContract = 3,
        /// <summary>
        /// BcastIndices
        /// </summary>
        BcastIndices = 4,
        /// <summary>
        /// GeneralMarketStore
        /// </summary>
        GeneralMarketStore = 5,
        /// <summary>
        /// BhavCopy
        /// </summary>
        BhavCopy,
        /// <summary>
        /// SpreadBhavCopy
        /// </summary>
        SpreadBhavCopy,
        /// <summary>
        /// EcastScripStore
        /// </summary>
        EcastScripStore,
        /// <summary>
        /// Report Store
        /// </summary>
        Report,
        /// <summary>
        /// MarketData Store
        /// </summary>
        MarketDataStore,
        /// <summary>
        /// APIStore
        /// </summary>
        APIStore,
        /// <summary>
        /// DFM Trade Ticker Store
        /// </summary>
        DFMTradeTickerStore,
        /// <summary>
        /// Exchange Statistics DFM Store
        /// </summary>
        ExchangeStatisticsDFMStore
    }
}
