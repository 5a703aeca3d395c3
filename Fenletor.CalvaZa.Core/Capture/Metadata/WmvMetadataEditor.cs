using System;
using System.Text;
using WindowsMediaLib;

namespace Fenletor.CalvaZa.Core.Capture.Metadata
{
    /// <summary>
    /// This class represents a metadata editor for WMV videos.
    /// </summary>
	public class WmvMetadataEditor : MetadataEditor
	{
		private IWMMetadataEditor metaEditor;
		private IWMHeaderInfo3 headerInfo;

        /// <summary>
        /// Creates an editor for the specified WMV file.
        /// </summary>
        /// <param name="filename">The absolute path of the file.</param>
		public WmvMetadataEditor(string filename) : base(filename)
		{
            // A new editor is created and opened for each read and each save, and closed at the
            // end, so no file handle stays open between construction and Save.
            WMUtils.WMCreateEditor(out metaEditor);
            metaEditor.Open(@filename);
            headerInfo = metaEditor as IWMHeaderInfo3;

            try
            {
                object value;
                value = GetValue("Title");
                // A missing attribute comes back as null and is stored as an empty string; Save treats
                // an empty string as "not set" and skips writing it.
                this.Title = value != null ? value as String : "";
			
                value = GetValue("WM/EncodedBy");
				this.EncodedBy = value != null ? value as String : "";

                value = GetValue("WM/EncodingTime");
				// The encoding time is stored as a Windows file time; when absent, DateTime.MaxValue
				// marks it as unknown, and Save skips that value.
				this.CreationDate = value != null ? DateTime.FromFileTime((Int64)value) : DateTime.MaxValue;
			
				// A file with no Duration attribute has a duration of 0.
				value = GetValue("Duration");
				Int64 d = value != null ? (Int64)value : 0;
				// The raw value is in 100-nanosecond units, so dividing by 10,000,000 gives whole
				// seconds, e.g. 1,234,567,890 becomes 123.
				duration = d / 10000000; // Remove ms
            }
            finally
            {
                // The editor is closed even when a read fails, so the file is not kept locked.
                metaEditor.Close();
            }
		}


        /// <summary>
        /// Writes the written attributes to the file.
        /// </summary>
        public override void Save()
		{
            WMUtils.WMCreateEditor(out metaEditor);
            // The file is reopened here because the constructor closed the editor after reading.
            metaEditor.Open(@file);
            headerInfo = metaEditor as IWMHeaderInfo3;

            if (this.Title != "")
            {
                this.SetValue("Title", this.Title);
            }
			if (this.CreationDate != DateTime.MaxValue)
            {
                this.SetValue("WM/EncodingTime", this.CreationDate);
            }
			if (this.EncodedBy != "")
            {
                this.SetValue("WM/EncodedBy", this.EncodedBy);
            }


            // Flush writes the changed header to the file; closing without it would leave the
            // attributes unsaved.
            metaEditor.Flush();
            metaEditor.Close();
        }

        private void SetValue(string key, object value)
        {
            byte[] attr = null;
            short streamNumber = 0;
            AttrDataType type;
            int attrLen = 0;
            if (value is string)
            {
                type = AttrDataType.STRING;
                attr = System.Text.Encoding.Default.GetBytes((String)value);
                attrLen = (short)System.Text.Encoding.Default.GetByteCount((String)value);
                string text = (String)value;
                // The buffer holds UTF-16 code units plus a two-byte terminator, e.g. "Abc" gives
                // (3 + 1) * 2 = 8 bytes.
                attrLen = (text.Length + 1) * 2;
                attr = new byte[attrLen];
                System.Buffer.BlockCopy(text.ToCharArray(), 0, attr, 0, text.Length * 2);
                // the string is null terminated ... and 
                // so the last two bytes, which correspond to
                // the null terminator, must be 0.
                attr[attrLen-2] = 0x00; 
                attr[attrLen-1] = 0x00; 
            }
            else if (value is DateTime)
            {
                type = AttrDataType.QWORD; // 64-bit struct
                // The date is written as an 8-byte file time, which is the same encoding GetValue
                // reads back with FromFileTime.
                attr = System.BitConverter.GetBytes(((DateTime)value).ToFileTime());
                attrLen = attr.Length;
            }
            else if (value is ushort)
            {
                // For this and the following numeric, Guid, bool and other types, attr stays null
                // and attrLen stays 0, so only the type is set with no data.
                type = AttrDataType.WORD;
            }
            else if (value is uint)
            {
                type = AttrDataType.DWORD;
            }
            else if (value is ulong)
            {
                type = AttrDataType.QWORD; // 64-bit struct
            }
            else if (value is Guid)
            {
                type = AttrDataType.GUID; // 16-byte struct
            }
            else if (value is bool)
            {
                type = AttrDataType.BOOL;
            }
            else
            {
                type = AttrDataType.BINARY; // arbitrary data
            }

            try
            {
                // A COM failure is only traced, so Save carries on with the remaining attributes
                // instead of stopping.
                this.headerInfo.SetAttribute(streamNumber, key, type, attr, (short)attrLen);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                System.Diagnostics.Trace.WriteLine("Unable to set the attribute " + key + " as value=" + value.ToString() + ".", "INFO");
            }
        }

        private object GetValue(string key)
		{
			short len = 0;
            short streamNumber = 0;
			AttrDataType type;
            try
            {
                // The first call passes a null buffer to learn the required length in len; the
                // second call fills a buffer of that size.
                this.headerInfo.GetAttributeByName(ref streamNumber, key, out type, null, ref len);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                System.Diagnostics.Trace.WriteLine("Unable to get the attribute " + key + ".", "INFO");
                // Null signals that the attribute could not be read; the constructor maps it to an
                // empty string or DateTime.MaxValue.
                return null;
            }

            byte[] attrValue = new byte[len];
            this.headerInfo.GetAttributeByName(ref streamNumber, key, out type, attrValue, ref len);

			switch (type)
			{
                case AttrDataType.STRING:
                    return ConvertAttrToString(attrValue, len);
				case AttrDataType.QWORD:
					// decoding of 64-bit value
					return System.BitConverter.ToInt64(attrValue, 0);
				case AttrDataType.BOOL:
					// 32-bit boolean
					return System.BitConverter.ToBoolean(attrValue, 0);
                case AttrDataType.DWORD:
                    return System.BitConverter.ToInt32(attrValue, 0);
                case AttrDataType.WORD:
					// decoding of 16-bit value
					return System.BitConverter.ToInt16(attrValue, 0);
				case AttrDataType.GUID:
					// decoding of 128-bit value
					return new Guid(attrValue);
				case AttrDataType.BINARY:
					// decoding of unknown data, returned as raw bytes
					return attrValue;
				default:
					// should never reach this ...
					return attrValue;
			}
		}
	

        private string ConvertAttrToString(byte[] pbValue, Int16 dwValueLen)
        {
            string convertedString = "";

            // A zero length yields an empty string, and checking it first keeps the BOM tests
            // below from reading an empty array.
            if (dwValueLen == 0)
            {// This value should never be set, but if set, it is Unicode.
                convertedString = "";
            }
            else if ((0xfe == System.Convert.ToInt16(pbValue[0])) && (0xff == System.Convert.ToInt16(pbValue[1])))
            {
                convertedString = "UTF-16BE BOM+";

                if (4 <= dwValueLen)
                {// contains something other than BOM

                    // The loop starts after the mark and stops two bytes before the end so the
                    // trailing null terminator is not added to the result; each pair is big-endian.
                    for (int i = 2; i < pbValue.Length - 2; i = i + 2)
                    {
                        convertedString = convertedString + System.Convert.ToString((char)((pbValue[i] << 8) | pbValue[i + 1]));
                    }
                }
            }
            else if ((0xff == System.Convert.ToInt16(pbValue[0])) && (0xfe == System.Convert.ToInt16(pbValue[1])))
            {
                convertedString = "UTF-16LE BOM+";

                if (4 <= dwValueLen)
                {// contains something other than BOM

                    for (int i = 2; i < pbValue.Length - 2; i = i + 2)
                    {
                        convertedString = convertedString + System.Convert.ToString(System.BitConverter.ToChar(pbValue, i));
                    }
                }
            }
            else
            {
                convertedString = "";
                //Unicode no BOM:
                if (2 <= dwValueLen)
                {

                    // Each pair of bytes is read as one little-endian UTF-16 character, e.g. 8
                    // bytes give 3 characters once the terminator is dropped.
                    for (int i = 0; i < pbValue.Length - 2; i = i + 2)
                    {
                        convertedString = convertedString + System.Convert.ToString(System.BitConverter.ToChar(pbValue, i));
                    }
                }
            }

            return convertedString;
        }
    }
}
