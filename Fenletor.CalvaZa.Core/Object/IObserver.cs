using System;
using Fenletor.CalvaZa.Core.Resource;

namespace Fenletor.CalvaZa.Core.Object
{
    /// <summary>
    /// Le comportement du modèle en charge de l'interprèter l'état du
    /// système, pour mettre à jour le modèle de la vue.(Représentation de l'état du système pour
    /// les différentes vues).
    /// Ce modèle est en charge de prendre en compte les changements d'état dans le système qui ne
    /// le concerne pas directement.
    /// </summary>
    public interface IObserver
    {
        /// <summary>
        /// Mise a jour du système suite a une action medium
        /// </summary>
        /// <param name="progressEvent"></param>
        void Update(ProgressEvent progressEvent);
    }
}
