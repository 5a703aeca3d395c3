/*
 * Collects a capture device's inputs once, at construction, into one list: crossbar input
 * connectors for a video device, or input pins wrapped as AudioSource objects for an audio device.
 * Count and the enumerator read that list, and Dispose disposes the AudioSource entries, which
 * releases their pins, then empties it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// The inputs of a capture device. For a video device they are the video connectors
    /// (PhysicalConnectorType) of the crossbar in front of it, none when it has no crossbar, as
    /// with most webcams. For an audio device they are its input pins, as AudioSource objects.
    /// </summary>
    public class SourceCollection : IEnumerable, IDisposable
    {
        private ArrayList sources = new ArrayList();

        public SourceCollection(ICaptureGraphBuilder2 graphBuilder, IBaseFilter deviceFilter, bool isVideoDevice)
        {
            if (isVideoDevice)
                AddCrossbarInputs(graphBuilder, deviceFilter);
            else
                AddInputPins(deviceFilter);
        }

        public int Count
        {
            get { return this.sources.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.sources.GetEnumerator();
        }

        private void AddCrossbarInputs(ICaptureGraphBuilder2 graphBuilder, IBaseFilter deviceFilter)
        {
            object found;
            // Only filters upstream of the device are searched, so a crossbar behind it is not
            // found.
            int hr = graphBuilder.FindInterface(FindDirection.UpstreamOnly, null, deviceFilter, typeof(IAMCrossbar).GUID, out found);
            IAMCrossbar crossbar = found as IAMCrossbar;
            // A failed search or a missing crossbar leaves the list empty instead of throwing.
            if (hr < 0 || crossbar == null)
                return;
            try
            {
                int outputs, inputs;
                hr = crossbar.get_PinCounts(out outputs, out inputs);
                DsError.ThrowExceptionForHR(hr);
                // Passing true to get_CrossbarPinInfo asks about input pins, indexed from 0 to
                // inputs - 1.
                for (int i = 0; i < inputs; i++)
                {
                    int related;
                    PhysicalConnectorType connector;
                    hr = crossbar.get_CrossbarPinInfo(true, i, out related, out connector);
                    DsError.ThrowExceptionForHR(hr);
                    // The audio connectors come from Audio_Tuner on.
                    if (connector < PhysicalConnectorType.Audio_Tuner)
                        this.sources.Add(connector);
                }
            }
            finally
            {
                // This runs in the finally block, so the crossbar is released even when a pin
                // query throws.
                Marshal.ReleaseComObject(crossbar);
            }
        }

        private void AddInputPins(IBaseFilter deviceFilter)
        {
            IEnumPins pinEnum;
            int hr = deviceFilter.EnumPins(out pinEnum);
            DsError.ThrowExceptionForHR(hr);
            IPin[] pin = new IPin[1];
            // Next returns 0 only when it fetched a pin. Each fetched pin is either owned by a new
            // AudioSource or released at once.
            while (pinEnum.Next(1, pin, IntPtr.Zero) == 0)
            {
                PinDirection direction;
                hr = pin[0].QueryDirection(out direction);
                // A pin whose direction query fails is treated as not an input.
                if (hr == 0 && direction == PinDirection.Input)
                    this.sources.Add(new AudioSource(pin[0]));
                else
                    Marshal.ReleaseComObject(pin[0]);
            }
            Marshal.ReleaseComObject(pinEnum);
        }

        public void Dispose()
        {
            foreach (object source in this.sources)
            {
                // Connector entries are enum values, so only AudioSource entries are disposed.
                if (source is IDisposable)
                    ((IDisposable)source).Dispose();
            }
            // After Clear, a second Dispose finds nothing left to release.
            this.sources.Clear();
        }
    }
}
