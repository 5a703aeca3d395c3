namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Représente un point de synchronisation prédéfinis.
    /// </summary>
    public interface SyncPoint : System.ICloneable
    {
        #region Properties

        /// <summary>
        /// Le temps absolu pour lequel l'animation est exécutée
        /// </summary>
        System.TimeSpan AbsoluteTime { get; set; }

        #endregion
    }
}
