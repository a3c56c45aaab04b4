/*
 * Holds fixed UI and data-access text as public instance string and char fields. These cover
 * tooltip captions, view names, DataColumn expressions, stored procedure names, date formats,
 * column headers, backup path pieces, filter label fragments and feed delimiters. Every field is
 * writable and belongs to the instance. A new Variables gets these defaults, while the static
 * VariablesObj is one shared copy whose changes all of its users see.
 */
using System;

namespace RENBEMEX.Common
{
    public class Variables
    {
        #region ToolTip Strings
        /// <summary>
        /// Captions for input controls, as plain display text with no formatting placeholders.
        /// </summary>
        public string TOOLTIP_USERNAME_STRING = "User Name";
        public string TOOLTIP_PASSWORD_STRING = "Password";
        public string TOOLTIP_NEWPASSWORD_STRING = "New Password";
        public string TOOLTIP_CONFIRM_PASSWORD_STRING = "Confirm Password";
        public string TOOLTIP_CATEGORY_STRING = "Select Category";
        public string TOOLTIP_MEMBERID_STRING = "Select Member";
        public string TOOLTIP_USER_STRING = "Select User";
        public string TOOLTIP_SYMBOL_STRING = "Enter Symbol";
        public string TOOLTIP_EXPIRY_STRING = "Select Expiry";
        public string TOOLTIP_OWNCLI_STRING = "Select OWN/CLI";
        public string TOOLTIP_CLIENT_STRING = "Enter Client";
        public string TOOLTIP_MEMBER_STRING = "Enter Member";
        public string TOOLTIP_USERID_STRING = "Enter User";
        public string TOOLTIP_ORDERNO_STRING = "Enter OrderNo";
        public string TOOLTIP_PERCENT_STRING = "Enter Percentage";
        #endregion

        #region Multiple View Names
        public string VIEWNAME_TRADE = "TradeView";
        public string VIEWNAME_ORDER = "OrderView";
        public string VIEWNAME_CONNECTIONLOG = "ConnectionLogView";
        public string VIEWNAME_NETPOSITION = "NetPosition";
        public string VIEWNAME_SURVEILLANCE = "Surveillance";
        public string VIEWNAME_MOSTACTIVEUSERS = "MostActiveUsers";
        public string VIEWNAME_ORDERHISTORY = "OrderHistory";
        public string VIEWNAME_TOPGAINERNLOSER = "TopGainersLosers";
        public string VIEWNAME_MARKETSTATS = "MarketStatistics";

        public string VIEWNAME_MARKET_WATCH = "MarketWatchView";
        public string VIEWNAME_MARKET_PICTURE = "MarketPicture";
        public string VIEWNAME_TICKER = "TickerView";
        public string VIEWNAME_CONTRACT_INFO = "ContractInformation";
        public string VIEWNAME_SNAPQUOTE = "SnapQuote";

        /// <summary>
        /// The first four audit view names pair with the four AuditReportFor members.
        /// UserPrevContents has no matching member.
        /// </summary>
        public string VIEWNAME_AUDITREPORT_CONTRACT_BASKET = "ContBasket";
        public string VIEWNAME_AUDITREPORT_DEALERS_INFO = "DealersInfo";
        public string VIEWNAME_AUDITREPORT_USER_PRIV = "UserPriv";
        public string VIEWNAME_AUDITREPORT_SURV_WATCH = "SurvWatch";
        public string VIEWNAME_AUDITREPORT_USERPRIV_CONTENTS = "UserPrevContents";

        #endregion
        
        #region Computed Columns

        /// <summary>
        /// Aggregate expressions in DataColumn expression syntax. Pending Quantity needs brackets
        /// because the column name contains a space. The buy and sell totals share one expression
        /// and differ only by the filter paired with them below.
        /// </summary>
        public string COMPUTE_TOTAL_BUYQTY_ORDERS = "Sum([Pending Quantity])";
        public string COMPUTE_TOTAL_SELLQTY_ORDERS = "Sum([Pending Quantity])";
        public string COMPUTE_TOTAL_BUYQTY_TRADES = "Sum(Quantity)";
        public string COMPUTE_TOTAL_SELLQTY_TRADES = "Sum(Quantity)";
        /// <summary>
        /// Row filters, one per side. Applying COMPUTE_TOTAL_BUYQTY_TRADES under the 'B' filter
        /// sums Quantity over buy rows only; for example, buys of 10 and 5 with a sell of 7 give
        /// 15.
        /// </summary>
        public string COMPUTE_TOTAL_BUYQTY_FILTER = "BuyOrSell = 'B'";
        public string COMPUTE_TOTAL_SELLQTY_FILTER = "BuyOrSell = 'S'";

        /// <summary>
        /// Temporary column name and its per-row expression; for example, Quantity 10 at
        /// TradedPrice 250.5 gives 2505. The column must exist under exactly this name before
        /// COMPUTE_TOTAL_BUYVAL, which sums H_TempBuyVal, can be evaluated.
        /// </summary>
        public string COMPUTE_BUYVAL_TEMPCOL = "H_TempBuyVal";
        public string COMPUTE_BUYVAL_TEMPCOL_EXPR = "Quantity * TradedPrice";
        public string COMPUTE_SELLVAL_TEMPCOL = "H_TempSellVal";
        public string COMPUTE_SELLVAL_TEMPCOL_EXPR = "Quantity * TradedPrice";

        /// <summary>
        /// These sum the temporary value columns by name, so renaming COMPUTE_BUYVAL_TEMPCOL or
        /// COMPUTE_SELLVAL_TEMPCOL without updating these strings breaks the totals.
        /// </summary>
        public string COMPUTE_TOTAL_BUYVAL = "Sum(H_TempBuyVal)";
        public string COMPUTE_TOTAL_SELLVAL = "Sum(H_TempSellVal)";

        public string COMPUTE_BUY_ATP = "COMPUTE_TOTAL_BUYQTY / COMPUTE_TOTAL_BUYVAL";
        public string COMPUTE_SELL_ATP = "COMPUTE_TOTAL_SELLQTY / COMPUTE_TOTAL_SELLVAL";

        #endregion

        #region Datastore Procedure

        /// <summary>
        /// Stored procedure names passed as text; each must match the procedure name in the
        /// database exactly.
        /// </summary>
        public string DATASTORE_PROC_GET_MEMBERS_LIST = "stp_GetMembersList";
        public string DATASTORE_PROC_GET_NONTCM_LIST = "stp_GetNonTCMList";
        public string DATASTORE_PROC_GET_CONTRACT_LIST = "stp_GetContractsList";
        public string DATASTORE_PROC_GET_COMMODITY_LIST = "stp_GetCommodityList";
        public string DATASTORE_PROC_GET_CONTRACT_INFO = "stp_GetScripDetails";
        public string DATASTORE_PROC_GET_DEALERS_LIST = "stp_GetDealersList";
        public string DATASTORE_PROC_GET_CM_LIST = "stp_GetClearingMembersList";
        public string DATASTORE_PROC_ONLINEBACKUP = "stp_OnlineBackup";
        public string DATASTORE_PROC_TRANSFERCM = "stp_CMTransferInstructionFromMCXTrade";

        #endregion

        #region Viewmanager Strings

        public string VIEWMANAGER_TRADEVIEW_ORDERNO_FIELD = "Order No";
        public string VIEWMANAGER_MDISTARTUP_MERGEDMENU_NAME = "Current &View";

        #endregion

        #region Format Strings

        /// <summary>
        /// .NET custom date-time formats. hh with tt gives a 12-hour clock plus the AM/PM
        /// designator, HH gives a 24-hour clock, and yy keeps only two year digits.
        /// </summary>
        public string FORMAT_DATETIME_12_HOUR = "dd/MM/yy hh:mm:ss.tt";
        public string FORMAT_DATETIME_24_HOUR = "dd/MM/yy HH:mm:ss";

        #endregion

        #region Net Position

        //these strings are used for sorting by Quantity and Value
        public string NET_POSITION_COLNAME_BUYQTY = "Buy Qty";
        /// <summary>
        /// Spaces, case and symbols such as the slash in MTM G/L are part of each name.
        /// </summary>
        public string NET_POSITION_COLNAME_BUYVAL = "Buy Value";
        public string NET_POSITION_COLNAME_BUYAVG = "Buy Avg";
        public string NET_POSITION_COLNAME_SELLQTY = "Sell Qty";
        public string NET_POSITION_COLNAME_SELLVAL = "Sell Value";
        public string NET_POSITION_COLNAME_SELLAVG = "Sell Avg";
        public string NET_POSITION_COLNAME_NETQTY = "Net Qty";
        public string NET_POSITION_COLNAME_NETVAL = "Net Value";
        public string NET_POSITION_COLNAME_NETAVG = "Net Avg";
        public string NET_POSITION_COLNAME_MARKETPRICE = "Market Price";
        public string NET_POSITION_COLNAME_MTMPOS = "MTMV Pos";
        public string NET_POSITION_COLNAME_MTMGL = "MTM G/L";
        public string NET_POSITION_COLNAME_MARGIN = "Margin";

        #endregion

        #region Online Backup

        public string ONLINE_BACKUP_FIELD_CM = "CM";
        public string ONLINE_BACKUP_FIELD_TM = "Member";
        public string ONLINE_BACKUP_FIELD_USERS = "User";
        /// <summary>
        /// In C#, "\\" is one backslash, so these pieces append straight onto a folder path. The CM
        /// and TM file names are both Trades.txt and differ only by the folder prefix placed before
        /// them.
        /// </summary>
        public string ONLINE_BACKUP_FIELD_CM_PREFIX = "\\ClearingMember-";
        public string ONLINE_BACKUP_FIELD_TM_PREFIX = "\\TradingMember-";
        public string ONLINE_BACKUP_FIELD_CM_FILENAME_PREFIX = "\\Trades.txt";
        public string ONLINE_BACKUP_FIELD_TM_FILENAME_PREFIX = "\\Trades.txt";
        /// <summary>
        /// Environment.NewLine is read when each Variables is built, so rows end with the
        /// platform's line break, which is \r\n on Windows.
        /// </summary>
        public string ONLINE_BACKUP_FIELD_DELIMITER = ",";
        public string ONLINE_BACKUP_ROW_DELIMITER = Environment.NewLine;

        #endregion Online Backup

        #region Most Active Users

        /// <summary>
        /// Label fragments concatenated into a filter description. Those starting with a comma
        /// follow an earlier clause; for example, "Show Volume" + ", Number of Rows = " + 10 reads
        /// "Show Volume, Number of Rows = 10".
        /// </summary>
        public string MOST_ACTIVE_FLTR_STRING_SHOWMEMBERS = ", Show Members";
        public string MOST_ACTIVE_FLTR_STRING_SHOWUSERS = ", Show Users";
        public string MOST_ACTIVE_FLTR_STRING_SHOWVOL = "Show Volume";
        public string MOST_ACTIVE_FLTR_STRING_SHOWVAL = "Show Value";
        public string MOST_ACTIVE_FLTR_STRING_NOOFROWS = ", Number of Rows = ";
        public string MOST_ACTIVE_FLTR_STRING_RANGE = ", Range : ";

        #endregion Most Active Users

        #region Net Position Filter Strings

        /// <summary>
        /// Periodicity has no leading separator and opens the description; the other fragments
        /// carry a comma and append after it.
        /// </summary>
        public string NET_POSITION_FILTER_PERIODICITY = "Periodicity = ";
        public string NET_POSITION_FILTER_CM = ", CM = ";
        public string NET_POSITION_FILTER_CATEGORY = ", Category = ";
        public string NET_POSITION_FILTER_MEMBER = " ,Member = ";
        public string NET_POSITION_FILTER_CLIENT = " ,Client = ";
        public string NET_POSITION_FILTER_CONTRACT = " ,Contract = ";
        public string NET_POSITION_FILTER_USER = " ,User = ";

        #endregion

        #region Connection Log Filter Strings

        /// <summary>
        /// Category opens the text in the same way, and each following fragment adds one clause.
        /// </summary>
        public string CONN_LOG_FILTER_CATEGORY = "Category = ";
        public string CONN_LOG_FILTER_CM = " ,CM = ";
        public string CONN_LOG_FILTER_TM = " ,TM = ";
        public string CONN_LOG_FILTER_USER = " ,User = ";
        public string CONN_LOG_FILTER_CONNECTED = " ,Connected";

        #endregion

        #region Surveillance Filter Strings

        public string SURV_FILTER_CATEGORY = ", Category = ";
        public string SURV_FILTER_CM = ", CM = ";

        #endregion

        #region Order, Trade filter strings

        public string ORDER_FILTER_CM = ", CM = ";
        public string ORDER_FILTER_TM = ", TM = ";
        public string ORDER_FILTER_USER = ", User = ";

        #endregion

        #region Customize screen

        public string SETTINGS_GRIDVIEW = "View";

        #endregion

        #region whisper feed
        /// <summary>
        /// Delimiters stored as char for splitting text feed data: tab between fields, newline
        /// between rows, comma between tokens.
        /// </summary>
        public char MKT_DATA_MBP_FIELD_DELIMITER = '\t';
        public char MKT_DATA_MBP_ROW_DELIMITER = '\n';
        public char MKT_DATA_TOKEN_DELIMITER = ',';

        #endregion

        #region PortFolio Dialog
        public string PORTFOLIO_FILTER_TOKEN_FIELD = "Token";
        public string PORTFOLIO_FILTER_PORTFOLIO_FIELD = "Portfolio";
        #endregion PortFolio Dialog

        /// <summary>
        /// Created once when the type initializes. The field is not readonly, so assigning a new
        /// object replaces the shared copy for every later reader.
        /// </summary>
        public static Variables VariablesObj = new Variables();
    }  
}
