/*
 * Contracts for listing Windows Media 9 codecs, split into audio and video lists, with each codec
 * giving a name and an identifier.
 */
using System.Collections.Generic;

namespace Fenletor.CalvaZa.Capture
{
    /// <summary>
    /// Lists the Windows Media 9 codecs installed on the computer.
    /// </summary>
    public interface IWM9CodecsProvider
    {
        List<IWM9AudioCodec> GetAudioCodecs();
        List<IWM9VideoCodec> GetVideoCodecs();
    }

    public interface IWM9AudioCodec
    {
        string GetName();
        /// <summary>
        /// The Windows Media Format codecs return their codec index, boxed as an int.
        /// </summary>
        object GetIdentifier();
    }

    public interface IWM9VideoCodec
    {
        string GetName();
        object GetIdentifier();
    }

    public interface IAsfProfilesProvider
    {
    }

    public interface ICompressorsProvider
    {
    }
}
