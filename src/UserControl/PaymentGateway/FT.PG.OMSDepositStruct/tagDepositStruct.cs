namespace FT.PG.OMSDepositStruct
{
    //A deposit (a withdrawal when CashCollateral is negative) sent to the Manager
    public struct tagDepositStruct
    {
        public string DealerId;
        public string GroupId;
        /// <summary>
        /// One message goes per periodicity; the tests expect periodicities 1 and 2 for one cancel.
        /// </summary>
        public long Periodicity;
        public long CashCollateral;
        public string TransactionId;
        public string RequestStatusFlag;
        public string ManagerId;
        public string ManagerVersion;
    }
}
