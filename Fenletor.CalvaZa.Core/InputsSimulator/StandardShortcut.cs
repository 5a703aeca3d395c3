namespace Fenletor.CalvaZa.Core.InputsSimulator
{
    /// <summary>
    /// Format commun à plusieurs applications Windows
    /// </summary>
    public enum StandardShortcut
    {
        /// <summary>
        /// Copier
        /// </summary>
        Copy,

        /// <summary>
        /// Couper
        /// </summary>
        Cut,

        /// <summary>
        /// Coller
        /// </summary>
        Paste,

        /// <summary>
        /// Tout sélectionner
        /// </summary>
        SelectAll,

        /// <summary>
        /// Sauvegarder
        /// </summary>
        Save,

        /// <summary>
        /// Ouvrir
        /// </summary>
        Open,

        /// <summary>
        /// Nouveau
        /// </summary>
        New,

        /// <summary>
        /// Fermer
        /// </summary>
        Close,

        /// <summary>
        /// Imprimer
        /// </summary>
        Print
    }
}
