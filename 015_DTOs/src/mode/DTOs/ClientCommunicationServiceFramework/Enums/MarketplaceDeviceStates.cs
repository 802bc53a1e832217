namespace ClientCommunicationServiceFramework.Enums
{
    /// <summary>
    /// Визначає стан пристрію у маркеті
    /// </summary>
    public enum MarketplaceDeviceStates
    {
        /// <summary>
        /// Очікує підтвердження
        /// </summary>
        WaitConfirm,

        /// <summary>
        /// Підтверджений
        /// </summary>
        Confirmed,

        /// <summary>
        /// Заблоований
        /// </summary>
        Blocked,

        /// <summary>
        /// Відкликаний
        /// </summary>
        Revoked,
    }
}
