namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Defines software that can be launched with FenletorLauncher.exe
    /// </summary>
    public enum FenletorSoftware
    {
        /// <summary>
        /// Fenletor Studio for the classical edition
        /// </summary>
        FenletorStudio,

        /// <summary>
        /// Fenletor Studio for the LMS edition (discontinued, kept only for compatibility)
        /// </summary>
        FenletorStudioForLMS,

        /// <summary>
        /// Fenletor Maker
        /// </summary>
        FenletorMaker,

        /// <summary>
        /// MyCorpTV Maker, also known as ReplayCorder or CalvaZa (discontinued, kept only for compatibility)
        /// </summary>
        MyCorpTVMaker
    }
}
