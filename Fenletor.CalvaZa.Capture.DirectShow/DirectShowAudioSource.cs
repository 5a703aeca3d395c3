/*
 * Wraps a DirectShow AudioSource so it can be handled through IAudioSource, handing back the
 * wrapped source as an untyped object and its name as the display text. Calling Dispose disposes
 * the wrapped source and clears it. The finalizer path leaves the source alone.
 */
using System;

using Fenletor.CalvaZa.DirectShow;

namespace Fenletor.CalvaZa.Capture.DirectShow
{

    /// <summary>
    /// Implementation of the <see cref="IAudioSource"/> interface for audio sources using DirectShow.
    /// </summary>
    public class DirectShowAudioSource : IAudioSource
    {
        private  bool				disposed;
        private AudioSource source;
        
        public DirectShowAudioSource(AudioSource source)
        {
            this.source = source;
        }
        
        ~DirectShowAudioSource()
        {
            Dispose(false);
        }

        public void Dispose()
        {			
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false (the finalizer path), the wrapped source is left alone because
        /// it may already be finalized. The flag is set either way, so repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if ( !this.disposed )
            {
                if ( disposing )
                {
                    if (this.source!=null) this.source.Dispose();
                    this.source			= null;
                }
            }
            this.disposed = true;
        }
        
        
        public object GetSource()
        {
            return this.source;
        }

        public void SetSource(object o)
        {
            // The is test also fails for null, so null is rejected here. The previous source is
            // replaced without being disposed.
            if (!(o is AudioSource)) throw new InvalidCastException("The specified device is not a DirectShow audio source.");
            this.source= o as AudioSource;
        }

        public string GetName()
        {
            // Yields null once disposed or when constructed with a null source.
            return (this.source!=null)?this.source.Name:null;
        }

        public override string ToString()
        {
            return GetName();
        }
    }

    
}
