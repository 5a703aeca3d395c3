namespace Fenletor.CalvaZa.Core.Resource
{
    /// <summary>
    /// Types d'objets que peuvent déplacer l'utilisateur.
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// Values follow declaration order; insert new members only at the end.
        /// </summary>
        SLIDE,

        NOTEPAGES,
    }
}
