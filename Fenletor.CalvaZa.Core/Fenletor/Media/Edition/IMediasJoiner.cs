using System.Collections.Generic;

namespace Fenletor.Media.Edition
{
    /// <summary>
    /// Interface for a class providing methods to concatenate two or more medias and compare them together.
    /// </summary>
    public interface IMediasJoiner
    {
        #region Methods
        /// <summary>
        /// Method to call to concatenate two or more medias.
        /// </summary>
        /// <param name="items">List of medias to concatenate. /!\ Keys must be Integers, starting from the biggest number to the smallest one (zero default). /!\</param>
        /// <param name="output">The file in which the concatenation will be stored.</param>
        void Join(List<JoinItem> items, string output);

        /// <summary>
        /// Method to compare two or more medias to know if they are concatenable.
        /// </summary>
        /// <param name="files">A list of medias to test</param>
        /// <returns>True if the medias are concatenable, otherwise false.</returns>
        bool Compare(List<string> files);
        #endregion
    }
}
