/*
 * Base class for DirectShow capture devices. It keeps a Filter descriptor and binds its moniker
 * string to a live COM IBaseFilter when constructed. It also builds a property page for that
 * filter. Equality and hashing both go through GetIdentifier, so two instances describing the same
 * moniker are treated as one device. Derived classes read and write stream configuration through
 * GetSetting and SetSetting, which forward to the Filter descriptor. The capture graph builder is
 * only stored here and must be assigned from outside. Calling Dispose releases the property page
 * and the COM filter. The finalizer path does neither.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using System.Diagnostics;

using Fenletor.CalvaZa.DirectShow;

namespace Fenletor.CalvaZa.Capture.DirectShow
{
    /// <summary>
    /// Implementation of the <see cref="IDevice"/> interface for devices using DirectShow.
    /// </summary>
    public abstract class DirectShowDevice: IDevice
    {
        private  bool				disposed;
        /// <summary>
        /// Descriptor of the device as enumerated; it supplies the name, the moniker string and the
        /// stream config.
        /// </summary>
        protected Filter		        device;
        protected PropertyPage			devicePropertyPage;
        /// <summary>
        /// Live COM filter bound from the descriptor's moniker at construction.
        /// </summary>
        protected IBaseFilter			filter;
        private ICaptureGraphBuilder2	captureGraphBuilder;
        
        /// <summary>
        /// Accessor to get/set the stream config setting of the device
        /// </summary>
        public IAMStreamConfig StreamConfig 
        {
            get { return device.StreamConfig; }
            set { device.StreamConfig=value; }
        }
        
        /// <summary>
        /// Accessor to get/set the capture graph builder of the device
        /// </summary>
        public ICaptureGraphBuilder2 CaptureGraphBuilder
        {
            get { return this.captureGraphBuilder; }
            set { this.captureGraphBuilder=value; }
        }
        
        #region Constructors and Destructors
        public DirectShowDevice(Filter filter)
        {
            // filter.Name is read before anything else, so a null filter fails here with a
            // NullReferenceException.
            Trace.WriteLine("Enter in DirectShowDevice filter=" + filter.Name, "INFO");
            this.device = filter;
            // BindToMoniker parses the moniker display name and binds it to the COM object, which
            // is cast to IBaseFilter.
            this.filter= (IBaseFilter) Marshal.BindToMoniker(this.device.MonikerString);
            PropertyPageCollection collection = new PropertyPageCollection();
            // The page title is the device name followed by " settings". When this yields null,
            // HasPropertiesDialog reports false and ShowPropertiesDialog does nothing.
            this.devicePropertyPage= collection.GetPropertyPage(this.filter, this.device.Name + " settings");
            Trace.WriteLine("Exit from DirectShowDevice", "INFO");
        }

        ~DirectShowDevice()
        {
            Dispose(false);
        }

        public void Dispose()
        {			
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if ( !this.disposed )
            {
                if ( disposing )
                {
                    if (this.devicePropertyPage!=null) this.devicePropertyPage.Dispose();
                    this.devicePropertyPage			= null;
                    // The COM filter is released only on explicit disposal; the finalizer path
                    // does not touch it.
                    if (this.filter!=null)
                        Marshal.ReleaseComObject(this.filter);
                }
            }
            this.disposed = true;
        } 
        #endregion

        #region IDevice Members

        public void SetDevice(object o)
        {
            if (!(o is Filter)) throw new InvalidCastException("The specified device is not a DirectShow filter.");
            // Only the descriptor changes. The bound filter and property page still belong to the
            // descriptor given at construction.
            this.device= o as Filter;
        }

        public object GetDevice()
        {
            return this.device;
        }
        
        public string GetName()
        {
            return (this.device!=null)?this.device.Name:null;
        }

        public object GetIdentifier()
        {
            // Returns an empty string rather than null so that GetHashCode and Equals do not
            // throw. As a result, two instances without a device compare equal.
            return (this.device!=null)?this.device.MonikerString:"";
        }

        public void ShowPropertiesDialog(IntPtr parent)
        {
            // parent is the window handle that owns the dialog.
            if (HasPropertiesDialog()) this.devicePropertyPage.Show(parent);
        }

        public bool HasPropertiesDialog()
        {
            return this.devicePropertyPage!=null;
        }
        
        #endregion
        
        /// <summary>
        /// Sets a device configuration setting
        /// </summary>
        /// <param name="fieldName">Setting name</param>
        /// <param name="newValue">Setting value</param>
        protected object SetSetting(string fieldName, object newValue)
        {
            return this.device.SetStreamConfigSetting(fieldName, newValue);
        }

        /// <summary>
        /// Gets a device configuration setting
        /// </summary>
        /// <param name="fieldName">Setting name</param>
        protected object GetSetting(string fieldName)
        {
            return this.device.GetStreamConfigSetting(fieldName);
        }

        public override string ToString()
        {
            return this.device.ToString();
        }
        
        #region Operators

        public override int GetHashCode()
        {
            // Hashing the identifier keeps GetHashCode consistent with Equals.
            return this.GetIdentifier().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Null and other types compare unequal. Two devices are equal when their identifiers
            // (device paths) match, as their hash codes do: two cameras of one model share a name.
            if (! (obj is DirectShowDevice)) return false;
            DirectShowDevice other=obj as DirectShowDevice;
            return this.GetIdentifier().Equals(other.GetIdentifier());
        }

        #endregion

        #region IDevice Members

        public object Clone()
        {
            // Always throws, so callers cannot copy a device that owns a COM reference.
            throw new NotSupportedException("Cloning a DirectShow device is not supported.");
        }

        #endregion
    }
}
