namespace RENBEMEX.Common
{
    /// <summary>
    /// Modes of Market Data Encoding over multicast or
    /// Modes of SBS/MIS Market Data Transfer from Publisher 2.5 to Aggregator
    /// </summary>
    public enum StoreItemPackMode : short
    {
        /// <summary>
        /// Plane Structure without Compression Packing of Top 5 packets 
        /// </summary>
        Best5Plane = 0,

        /// <summary>
        /// Compress Structure with Compression Packing of Top 5 packets 
        /// </summary>
        Best5Comp = 2,

        /// <summary>
        /// Plane Structure without Compression Packing of Top TouchLine Packet
        /// </summary>
        TouchlinePlane = 1000,

        /// <summary>
        /// Compress Structure with Compression Packing of Top TouchLine packets 
        /// </summary>
        TouchlineComp = 1002,

        /// <summary>
        /// Plane Structure without Compression Packing of Mini Top TouchLine Packet
        /// </summary>
        MiniTouclinePlane = 3000,

        /// <summary>
        /// Compress Structure with Compression Packing of Mini Top TouchLine packets 
        /// </summary>
        MiniTouclineComp = 3002,

        /// <summary>
        /// Plane Structure without Compression Packing of AuctionMode packets 
        /// </summary>
        AuctionPlane = 2000,

        /// <summary>
        /// Compress Structure with Compression Packing of AuctionMode packets 
        /// </summary>
        AuctionComp = 2002,

        /// <summary>
        /// Plane Structure without Compression Packing of AuctionMode packets with orders
        /// </summary>
        AuctionTLPlane = 6000,

        /// <summary>
        /// Compress Structure with Compression Packing of AuctionMode packets with orders
        /// </summary>
        AuctionTLComp = 6002,

        /// <summary>
        /// Plane Structure without Compression Packing of Tick By Tick
        /// </summary>
        TickByTickPlane = 7000,

        /// <summary>
        /// Compress Structure with Compression Packing of Tick By Tick
        /// </summary>
        TickByTickComp = 7002,

        /// <summary>
        /// Plane Structure without Compression Packing of Global Indices/Contracts
        /// </summary>
        GlobalIndiceContractPlane = 5000,

        /// <summary>
        /// Compress Structure with Compression Packing of Global Indices/Contracts
        /// </summary>
        GlobalIndiceContractComp = 5002,

        /// <summary>
        /// Plane Structure without Compression Packing of ECast 5 Level BBO
        /// </summary>
        ECastBest5Plane = 4000,

        /// <summary>
        /// Compress Structure with Compression Packing of ECast 5 Level BBO
        /// </summary>
        ECastBest5Comp = 4002,

        /// <summary>
        /// Plane Structure without Compression Packing of Trade Level Details
        /// </summary>
        TradeTickerPlane = 7000,

        /// <summary>
        /// Compress Structure with Compression Packing of Trade Level Details
        /// </summary>
        TradeTickerComp = 7002
        
        
    };
}
