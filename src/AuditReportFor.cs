namespace RENBEMEX.Common
{
    /// <summary>
    /// enum contanting Audit Report For
    /// </summary>
    public enum AuditReportFor
    {
        /// <summary>
        /// Contanting Contract Basket
        /// </summary>
        ContractBasket = 1,

        /// <summary>
        /// Contanting DealerInfo Report
        /// </summary>
        DealerInfo = 2,

        /// <summary>
        /// Contanting User Privileges Report
        /// </summary>
        UserPrivileges = 3,

        /// <summary>
        /// Contanting Surv Watch Report
        /// </summary>
        SurvWatch = 4,
    };

}
