/*
 * Writes a title tag into an MP4 file by running the MP4Box command-line tool. It also holds
 * helpers that read and write typed header attributes through a Windows Media header interface.
 * Save escapes the title for the Windows command line, starts MP4Box hidden with its output
 * redirected, waits for it to end, and traces its output and any exception. SetValue turns a .NET
 * value into an attribute type code and byte layout. GetValue reverses this with a size query
 * followed by a fill, and decodes strings through ConvertAttrToString. Both attribute helpers use
 * the headerInfo field, which must be set before either is called.
 */
namespace Fenletor.CalvaZa.Core.Capture.Metadata
{
    using System;
    using System.Runtime.InteropServices;
    using System.Diagnostics;

    using Fenletor;
    using System.Text;
    using System.Text.RegularExpressions;
    using WindowsMediaLib;

    public class MP4MetadataEditor : MetadataEditor
    {
        #region Fields (2)

        IWMMetadataEditor metaEditor;
        /// <summary>
        /// SetValue and GetValue do all their attribute writes and reads through this header
        /// interface.
        /// </summary>
        IWMHeaderInfo3 headerInfo;

        #endregion Fields

        #region Constructors (1)

        public MP4MetadataEditor(String filename)
            : base(filename)
        {
        }

        #endregion Constructors

        public override void Save()
        {
            try
            {

                // The arguments are the -itags switch, then name="<escaped title>", then the
                // quoted file path. For example, the title Hi and the file C:\a.mp4 give ' -itags
                // name="Hi" "C:\a.mp4"'.
                StringBuilder sbArguments = new StringBuilder(" -itags ");

                //Add the title	
                sbArguments.AppendFormat("name=\"{0}\"", EscapeArgument(this.Title));
                sbArguments.AppendFormat(" \"{0}\"", this.file);


                ProcessStartInfo psi = new ProcessStartInfo();
                // No full path or working directory is given, so MP4Box.exe is found by the normal
                // process search.
                psi.FileName = "MP4Box.exe";
                psi.Arguments = sbArguments.ToString();
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                using (Process proc = Process.Start(psi))
                {
                    // All output is read before WaitForExit, so a full output pipe cannot stall
                    // MP4Box while this thread waits.
                    Trace.WriteLine(proc.StandardOutput.ReadToEnd());
                    proc.WaitForExit();
                }

            }
            catch (Exception e)
            {
                // Any failure, including MP4Box not being found, is only traced. Save returns
                // normally and does not report whether the tag was written, and the exit code is
                // not checked.
                Trace.WriteLine(e);
            }
        }

        #region Methods (4)

        private static string EscapeArgument(string value)
        {
            // A null or empty title becomes an empty string, so Save writes name="".
            if (String.IsNullOrEmpty(value))
            {
                return String.Empty;
            }

            // The backslashes before each quote are doubled, and one more is added to escape the
            // quote itself, which follows Windows command-line parsing. For example, a\"b becomes
            // a\\\"b.
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they do not escape the closing quote that Save
            // appends. For example, C:\dir\ becomes C:\dir\\.
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }

        private void SetValue(string key, object value)
        {
           byte[] b=null;
           // Stream number 0 addresses attributes that apply to the whole file rather than to one
           // stream.
           short streamNumber= 0;
           WindowsMediaLib.AttrDataType type;
              int valueLen = 0;

              // Deal with known metadata types
              if(value is String) 
              {
                  type = WindowsMediaLib.AttrDataType.STRING;
                  b = System.Text.Encoding.Default.GetBytes((string)value);
                  valueLen = (short)System.Text.Encoding.Default.GetByteCount((string)value);
                  // Strings are stored as UTF-16 with a two-byte zero terminator. For "Hi",
                  // valueLen is (2+1)*2 = 6, the characters fill bytes 0-3 and the terminator
                  // fills bytes 4-5.
                  string wString = value as string;                                           //UNICODE字符串
                  valueLen = (wString.Length + 1) * 2;
                  b = new byte[valueLen];
                  System.Buffer.BlockCopy(wString.ToCharArray(), 0, b, 0, wString.Length * 2);
                  b[valueLen - 2] = 0;
                  b[valueLen - 1] = 0;
              }
              else if(value is DateTime)
              {
                  type = WindowsMediaLib.AttrDataType.QWORD;
                  // ToFileTime converts the local time to UTC and counts 100-nanosecond ticks
                  // since 1601, stored as an 8-byte QWORD.
                  b = BitConverter.GetBytes(((DateTime)value).ToFileTime());
                  valueLen = b.Length;
              }
              else if(value is UInt16)
              {
                  type = WindowsMediaLib.AttrDataType.WORD;
                  b = BitConverter.GetBytes((UInt16)value);
                  valueLen = b.Length;
              }
              else if(value is UInt32)
              {
                   type = WindowsMediaLib.AttrDataType.DWORD;
                   b = BitConverter.GetBytes((UInt32)value);
                   valueLen = b.Length;
              }
              else if(value is UInt64)
              {
                  type = WindowsMediaLib.AttrDataType.QWORD;
                  b = BitConverter.GetBytes((UInt64)value);
                  valueLen = b.Length;
              }
              else if(value is Guid)
              {
                  type = WindowsMediaLib.AttrDataType.GUID;
                  b = ((Guid)value).ToByteArray();
                  valueLen = b.Length;
              }
              else if(value is bool)
              {
                  // A BOOL attribute is 32 bits wide.
                  type = WindowsMediaLib.AttrDataType.BOOL;
                  b = BitConverter.GetBytes((bool)value ? 1 : 0);
                  valueLen = b.Length;
              }
              else // Everything else will be passed in as binary
              {
                  type = WindowsMediaLib.AttrDataType.BINARY;
                  // Any value that is not a byte array becomes a null buffer with length 0.
                  b = value as byte[];
                  valueLen = b != null ? b.Length : 0;
              }
            try
            {
                headerInfo.SetAttribute(streamNumber, key, type, b, (short)valueLen);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // A rejected attribute is only traced at INFO level, and the caller is not told
                // that it failed.
                Trace.WriteLine(
                   "Unable to set the attribute "
                   + key + " as value="
                   + value.ToString() + ".", "INFO");
            }
        }

        
        /// <summary>
        /// The first call passes a null buffer to learn the required size in valueLength. The second
        /// call fills a buffer of that size. It returns null when the attribute cannot be read, and
        /// integer types come back signed.
        /// </summary>
        private object GetValue(string key)
        {
            short valueLength = 0;
            short streamNumber = 0;
            AttrDataType type;
            byte[] value;

            try
            {
                // Any COMException from this size query is traced and turned into a null result.
                headerInfo.GetAttributeByName(ref streamNumber, key, out type, null, ref valueLength);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                Trace.WriteLine("Unable to get the attribute " + key + ".", "INFO");
                return null;
            }

            value = new byte[valueLength];

            // A failure on this fill call is not caught here and reaches the caller.
            headerInfo.GetAttributeByName(ref streamNumber, key, out type, value, ref valueLength);

            switch (type)
            {
                case AttrDataType.STRING:

                    return ConvertAttrToString(value, valueLength);
                case AttrDataType.QWORD:
                    // A date written by SetValue comes back here as its file-time tick count, not
                    // as a DateTime.
                    return BitConverter.ToInt64(value, 0);
                case AttrDataType.BOOL:
                    return BitConverter.ToBoolean(value, 0);
                case AttrDataType.DWORD:
                    return BitConverter.ToInt32(value, 0);
                case AttrDataType.WORD:
                    return BitConverter.ToInt16(value, 0);
                case AttrDataType.GUID:
                    return new Guid(value);
                case AttrDataType.BINARY:
                    return value;
                // Unrecognised types are returned as their raw bytes, like BINARY.
                default:
                    return value;
            }
        }        
         

        /// <summary>
        /// A label is prefixed when the first two bytes form a byte-order mark, which is then
        /// skipped. Bytes are read as pairs, in the mark's byte order or else with
        /// BitConverter.ToChar, stopping before the last two terminator bytes. For example, "Hi"
        /// plus its terminator is 6 bytes, read at offsets 0 and 2.
        /// </summary>
        private string ConvertAttrToString(byte[] pbValue, short dwValueLen)
        {
            String s = "";

            // A zero length yields an empty string. Otherwise the first two bytes are checked for
            // a byte-order mark.
            if (dwValueLen == 0)
            {
                s = ""; //Emtpy value
            }
            else
            {

                if (0xFE == Convert.ToInt16(pbValue[0])
                     && 0xFF == Convert.ToInt16(pbValue[1]))  //UTF16 file - Big Endian format
                {
                    //Wide (ASCII) string that uses 16 bits to represent each character.
                    s = "UTF-16BE BOM+";

                    if (4 <= dwValueLen)
                    {
                        // Each byte pair is combined high byte first, so the bytes 0x00 0x48 give
                        // 'H'.
                        for (Int32 i = 2; i < pbValue.Length - 2; i += 2) s
                            += Convert.ToString((char)((pbValue[i] << 8) | pbValue[i + 1]));

                    }

                }
                else if (0xFF == Convert.ToInt16(pbValue[0])
                     && 0xFE == Convert.ToInt16(pbValue[1])) //UTF16 file - Little Endian format
                {
                    //Wide (ASCII) string that uses 16 bits to represent each character.
                    s = "UTF-16LE BOM+";
                    if (4 <= dwValueLen)
                    {
                        for (Int32 i = 2; i < pbValue.Length - 2; i += 2) 
                            s+= Convert.ToString(BitConverter.ToChar(pbValue, i));
                    }
                }
                else
                {
                    s = "";
                    if (sizeof(char) <= dwValueLen)
                    {
                        // Without a mark, decoding starts at offset 0 in the machine's byte order,
                        // which matches the layout SetValue writes.
                        for (Int32 i = 0; i < pbValue.Length - 2; i += 2) s+= Convert.ToString(BitConverter.ToChar(pbValue, i));
                    }
                }

            }

            return s;
        }

        #endregion Methods
    }
}
