namespace RENBEMEX.Common
{
    /// <summary>
    /// Enum for defing Market Segment IDs
    /// </summary>
    public enum MarketSegmentIds : uint
    {
        /// <summary>
        /// NSE Capital Market, BSE Capital Market, MCX Spot Market, NCDEX Spot Market 
        /// </summary>
        NSE_CAPITAL_MARKET              =   1,
        /// <summary>
        /// NSE Dericatives Market, MCX Futures Market, NCDEX Futures Market, ILSE Futures Market,
        /// ACE Futures, ICE Futures, MCXSX Futures, TORMEDOR Futures, DSE Futures, MSE Futures, BSEcomm Futures,
        /// </summary>
        NSE_DERIVATIVES_MARKET          =   2,
        /// <summary>
        /// BSE Derivatives Segment, MCX BSE Futures Market
        /// </summary>
        BSE_DERIVATIVES_MARKET          =   4,
        /// <summary>
        /// BSE Capital Market
        /// </summary>
        BSE_CAPITAL_MARKET              =   8,
        /// <summary>
        /// MCX Futures Market
        /// </summary>
        MCX_FUTURES_MARKET              =   16,
        /// <summary>
        /// MCX Spot Market
        /// </summary>
        MCX_SPOT_MARKET                 =   32,
        /// <summary>
        /// NCDEX Futures Market
        /// </summary>
        NCDEX_FUTURES_MARKET            =   64,
        /// <summary>
        /// NCDEX Spot Market
        /// </summary>
        NCDEX_SPOT_MARKET               =   128,
        /// <summary>
        /// NSEL Futures Market
        /// </summary>
        NSEL_FUTURES_MARKET             =   256,
        /// <summary>
        /// NSEL Spot Market
        /// </summary>
        NSEL_SPOT_MARKET                =   257,
        /// <summary>
        /// MCXSX Futures Market
        /// </summary>
        MCXSX_FUTURES_MARKET            =   1024,
        /// <summary>
        /// MCXSX Spot Market
        /// </summary>
        MCXSX_SPOT_MARKET               =   1025,
        /// <summary>
        /// MSE Spot Market
        /// </summary>
        MSE_SPOT_MARKET                 =   513,
        /// <summary>
        /// MSE Capital Market
        /// </summary>
        MSE_CAPITAL_MARKET              =   512,
        /// <summary>
        /// MSE Derivatives Market
        /// </summary>
        MSE_DERIVATIVES_MARKET          =   4096,
        /// <summary>
        /// DSE Spot Market
        /// </summary>
        DSE_SPOT_MARKET                 =   8193,
        /// <summary>
        /// DSE Capital Market
        /// </summary>
        DSE_CAPITAL_MARKET              =   8192,
        /// <summary>
        /// DSE Derivatives Market
        /// </summary>
        DSE_DERIVATIVES_MARKET          =   39317,
        /// <summary>
        /// BSE Comm Futures Market
        /// </summary>
        BSECOMM_FUTURES_MARKET          =   16384,
        /// <summary>
        /// BSE Comm Spot Market
        /// </summary>
        BSECOMM_SPOT_MARKET             =   16385,
        /// <summary>
        /// NSE Futures Currency Market
        /// </summary>
        NSE_FUT_CURR_MARKET             =   2048,
        /// <summary>
        /// NSE Spot Currency Market
        /// </summary>
        NSE_SPOT_CURR_MARKET            =   2049,
        /// <summary>
        /// NSE Comm Futures Market
        /// </summary>
        NSECOMM_FUT_MARKET              =   32768,
        /// <summary>
        /// NSE Comm Spot Market
        /// </summary>
        NSECOMM_SPOT_MARKET             =   32769,
        /// <summary>
        /// DGCX Futures Market
        /// </summary>
        DGCX_FUT_MARKET                 =   65536,
        /// <summary>
        /// DGCX Spot Market
        /// </summary>
        DGCX_SPOT_MARKET                =   65537,
        /// <summary>
        /// SMX Futures Market
        /// </summary>
        SMX_FUT_MARKET                  =   131072,
        /// <summary>
        /// SMX Spot Market
        /// </summary>
        SMX_SPOT_MARKET                 =   131073,
        /// <summary>
        /// BFX Futures Market
        /// </summary>
        BFX_FUT_MARKET                  =   262144,
        /// <summary>
        /// BFX Spot Market
        /// </summary>
        BFX_SPOT_MARKET                 =   262145,

        /// <summary>
        /// Gulfood Market Segment
        /// </summary>
        GBOT_FUT_MARKET                 =   2097152 ,

        /// <summary>
        /// Dubai Financial Market
        /// </summary>
        DFM_EQUITY_MARKET_SEGMENT_ID    =   524288 ,

        /// <summary>
        /// ADX Equity Market
        /// </summary>
        ADX_EQUITY_MARKET_SEGMENT_ID    =   1048576,
        /// <summary>
        /// ICEX Futures Market
        /// </summary>
        ICEX_FUTURES_MARKET_SEGMENT_ID = 8388608,
        /// <summary>
        /// ICEX Spot Market
        /// </summary>
        ICEX_SPOT_MARKET_SEGMENT_ID = 8388609,
        /// <summary>
        /// TORMEDOR Primary Market Segment
        /// </summary>
        MISC_PRIMARY_MARKET_SEGMENT_ID_ = 536870912,

        /// <summary>
        /// Dividends etc. data
        /// </summary>
        NSE_EQ_FIM_MARKET_SEGMENT_ID = 67108864,
        /// <summary>
        /// NSE index values
        /// </summary>
        NSE_EQ_UNDERLYING = 67108865,
        /// <summary>
        /// Dividends etc. data
        /// </summary>
        MCXSX_EQ_FIM_MARKET_SEGMENT_ID = 134217728,
        /// <summary>
        /// MCXSX index values
        /// </summary>
        MCXSX_EQ_UNDERLYING = 134217729,
        /// <summary>
        /// Bombay Stock Exchange Currency Segment parent
        /// </summary>
        BSE_CURRENCY = 268435456,
        /// <summary>
        /// Bombay Stock Exchange Currency Segment
        /// </summary>
        BSE_UNDERLYING = 268435457
    };
}
