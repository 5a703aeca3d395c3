namespace Fenletor.CalvaZa.Core.InputsSimulator
{
    /// <summary>
    /// Boutons de la souris
    /// </summary>
    public enum MouseButton
    {
        /// <summary>
        /// Bouton gauche
        /// </summary>
        Left = 2,

        /// <summary>
        /// Bouton droit
        /// </summary>
        Right = 8,

        /// <summary>
        /// Bouton du milieu
        /// </summary>
        Middle = 32
    }
}
