/*
 * Joins ASF media files, each trimmed to a start time and duration, into one new output file
 * through the Windows Media Format reader and writer COM interfaces. Join opens the inputs one at
 * a time and turns every asynchronous callback into a blocking step through one AutoResetEvent, so
 * open, start, stop and close complete in order. The writer is built from the first file's profile
 * and header. Each callback is handed the writer and the running time offset. On an error, the
 * partial output file is deleted and the error is thrown from Join.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using WindowsMediaLib;
using System.Runtime.InteropServices;

namespace Fenletor.Media.Edition
{
    public class AsfJoiner : IMediasJoiner
    {
        private List<IWMReader> wmReaders;
        /// <summary>
        /// Signalled by every callback event. Each step resets it, issues an asynchronous reader
        /// call and waits on it.
        /// </summary>
        private AutoResetEvent autoResetEvent;

        private IWMWriter outputWriter;

        private int lastErrorCode;
        /// <summary>
        /// Set by the callback's error handler and checked after each wait.
        /// </summary>
        private Exception lastError;

        /// <summary>
        /// Every item must exist and the output must not, or Join throws before any COM object is
        /// created. Item start times and durations are in milliseconds. A duration that runs past
        /// the end of its file is shortened in place on the item.
        /// </summary>
        public void Join(List<Fenletor.Media.Edition.JoinItem> items, String output)
        {
            // Each Join call creates a fresh event and clears the error and writer of an earlier
            // join, so the instance is not meant for concurrent joins.
            wmReaders = new List<IWMReader>(items.Count);

            autoResetEvent = new AutoResetEvent(false);
            lastError = null;
            outputWriter = null;

            Int64 writerOffset = 0;

            // All inputs are checked up front, so a missing later file fails before any output is
            // written.
            items.ForEach(delegate(JoinItem a)
            {
                if (!File.Exists(a.Filename))
                {
                    throw new FileNotFoundException("The given file to join does not exist.", a.Filename);
                }
            });

            if (File.Exists(output))
                throw new Fenletor.IO.FileAlreadyExists("The given output file (" + output + ") already exists.");


            // Collects the stream numbers of every input, with one AddStreams call per file.
            AsfStreamMapper mappedStreams = new AsfStreamMapper(items.Count);

            AsfReaderCallback callback = null;
            foreach (JoinItem item in items)
            {
                IWMReader reader;
                WMUtils.WMCreateReader(IntPtr.Zero, 0, out reader);
                IWMReaderAdvanced readerAdvanced = reader as IWMReaderAdvanced;

                // The writer is still null for the first item; it is assigned after the writer
                // exists, and writerOffset is the sum of earlier durations.
                callback = new AsfReaderCallback(readerAdvanced, item.Starttime, item.Duration, outputWriter as IWMWriterAdvanced, writerOffset, mappedStreams);
                // On error, the handler stores the exception, wakes the waiting thread and deletes
                // the partial output; Join throws the stored exception after the wait returns.
                callback.ErrorOccured += delegate(Exception e)
                {
                    lastError = e;
                    autoResetEvent.Set();

                    Cleanup(output);
                };

                callback.FileRead += delegate(Object s, EventArgs e)
                {
                    autoResetEvent.Set();
                };

                callback.FileStop += delegate(Object s, EventArgs e)
                {
                    autoResetEvent.Set();
                };

                callback.FileOpened += delegate(Object s, EventArgs e)
                {
                    autoResetEvent.Set();
                };

                callback.FileClosed += delegate(Object s, EventArgs e)
                {
                    autoResetEvent.Set();
                };


                // Reset before the call so that a signal left from an earlier step cannot end the
                // wait early.
                autoResetEvent.Reset();
                reader.Open(item.Filename, callback, IntPtr.Zero);
                autoResetEvent.WaitOne();



                // Stream number 0 addresses the file-level header. The first call passes a null
                // buffer to learn the size of the Duration value, and the second call fills it.
                short streamNumber = 0;
                short dataLength = 0;
                AttrDataType type;
                (reader as IWMHeaderInfo).GetAttributeByName(ref streamNumber, "Duration", out type, null, ref dataLength);

                byte[] value = new byte[dataLength];
                (reader as IWMHeaderInfo).GetAttributeByName(ref streamNumber, "Duration", out type, value, ref dataLength);

                // Convert the byte to a valid long
                long duration = BitConverter.ToInt64(value, 0);

                // Header durations are in 100-nanosecond units, so milliseconds times 10000
                // compare with them. A start exactly at the end is still accepted.
                if (item.Starttime * 10000 > duration)
                {
                    try
                    {
                        reader.Close();
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e);
                    }

                    Cleanup(output);

                    throw new InvalidJoinParametersExcpetion("Start time must be lower than media duration. (" +
                        (item.Starttime * 10000) + " given, " + duration + " maximum expected.)");
                }

                // Example: duration 50,000,000 (5 s) with Starttime 3000 and Duration 4000 gives
                // 70,000,000, which is past the end, so Duration becomes (50,000,000 - 30,000,000)
                // / 10000 = 2000.
                if (item.Duration * 10000 + item.Starttime * 10000 > duration)
                    item.Duration = (duration - item.Starttime * 10000) / 10000;



                IWMProfile profile = reader as IWMProfile;
                int streamCount = 0;
                profile.GetStreamCount(out streamCount);

                // Manual selection plus SetReceiveStreamSamples on every stream makes the reader
                // hand each stream's compressed samples to the callback.
                readerAdvanced.SetManualStreamSelection(true);

                short[] streamNumbers = new short[streamCount];

                for (int j = 0; j < streamCount; j++)
                {
                    IWMStreamConfig config;
                    profile.GetStream(j, out config);
                    
                    config.GetStreamNumber(out streamNumbers[j]);
                    readerAdvanced.SetReceiveStreamSamples(streamNumbers[j], true);

                    Marshal.ReleaseComObject(config);
                }

                mappedStreams.AddStreams(streamNumbers);

                // Make Player not to care about clock. This way, player will send samples faster
                readerAdvanced.SetUserProvidedClock(true);

                // Only the first file creates the writer, so every later input is written with the
                // first file's profile and header.
                if (outputWriter == null)
                {
                    outputWriter = InitializeWriter(output, profile, reader, streamNumbers);
                    outputWriter.BeginWriting();
                }

                // Set for every file because the first callback was built while the writer was
                // still null.
                callback.Writer = outputWriter as IWMWriterAdvanced;



                autoResetEvent.Reset();
                // Starts at the item's start time in 100-nanosecond units at normal rate. The wait
                // returns on the next callback event, and lastError is checked after each of the
                // three waits.
                reader.Start(item.Starttime * 10000, 0, 1, IntPtr.Zero);
                autoResetEvent.WaitOne();

                if (lastError != null)
                    throw lastError;

                autoResetEvent.Reset();
                reader.Stop();
                autoResetEvent.WaitOne();

                if (lastError != null)
                    throw lastError;

                autoResetEvent.Reset();
                // Closing is awaited before the reader's COM reference is released.
                reader.Close();
                autoResetEvent.WaitOne();

                if (lastError != null)
                    throw lastError;

                Marshal.ReleaseComObject(reader);
                reader = null;

                // The running offset adds the possibly shortened duration, so the next callback's
                // offset is the total of the trimmed durations before it.
                writerOffset += item.Duration;
            }

            // With an empty item list, no writer was created and no output file is written.
            if (outputWriter != null)
            {
                outputWriter.EndWriting();
                Marshal.ReleaseComObject(outputWriter);
            }

            outputWriter = null;
        }

        public bool Compare(List<String> files)
        {
            return true;
        }

        /// <summary>
        /// Sets up the writer. The header values are copied here because Join calls BeginWriting
        /// only after this returns.
        /// </summary>
        protected IWMWriter InitializeWriter(String output, IWMProfile profile, IWMReader firstReader, short[] streamNumbers)
        {
            IWMWriter writer = null;

            WMUtils.WMCreateWriter(IntPtr.Zero, out writer);
            writer.SetProfile(profile);
            writer.SetOutputFilename(output);

            int count;
            writer.GetInputCount(out count);

            // Special case of WMEncoderDisabled when setting inputProps to null
            for (int i = 0; i < count; i++)
                writer.SetInputProps(i, null);



            // Attributes, codec entries and script commands come only from the first reader's
            // header.
            IWMHeaderInfo readerInfo = firstReader as IWMHeaderInfo;
            IWMHeaderInfo writerInfo = writer as IWMHeaderInfo;

            CopyAttribute(readerInfo, writerInfo, streamNumbers);
            CopyCodecInfo(readerInfo, writerInfo);
            CopyScriptInHeader(readerInfo, writerInfo);

            return writer;
        }

        /// <summary>
        /// Copies every codec description entry. Each entry is read twice: first with null buffers
        /// to get the name, description and data sizes, then into buffers of those sizes.
        /// </summary>
        protected void CopyCodecInfo(IWMHeaderInfo readerInfo, IWMHeaderInfo writerInfo)
        {
            Int32 codecInfoCount;
            StringBuilder codecName = null;
            StringBuilder codecDescription = null;
            byte[] data = null;
            IWMHeaderInfo3 readerInfo3 = null;
            IWMHeaderInfo3 writerInfo3 = null;
            readerInfo3 = readerInfo as IWMHeaderInfo3;
            writerInfo3 = writerInfo as IWMHeaderInfo3;

            // Get the CODEC Info
            readerInfo3.GetCodecInfoCount(out codecInfoCount);
            for (int i = 0; i < codecInfoCount; ++i)
            {
                CodecInfoType type;
                short pcchName = 0;
                short pcchDescription = 0;
                short pcbInfo = 0;
                readerInfo3.GetCodecInfo(i, ref pcchName, null, ref pcchDescription, null, out type, ref pcbInfo, null);
                codecName = new StringBuilder(pcchName);
                codecDescription = new StringBuilder(pcchDescription);
                data = new byte[pcbInfo];
                readerInfo3.GetCodecInfo(i, ref pcchName, codecName, ref pcchDescription, codecDescription, out type, ref pcbInfo, data);
                writerInfo3.AddCodecInfo(codecName.ToString(), codecDescription.ToString(), type, pcbInfo, data);
            }

        }

        protected void CopyAttribute(IWMHeaderInfo readerInfo, IWMHeaderInfo writerInfo, short[] streamNumbers)
        {
            short streamNum;
            Int16 attributeCount;
            AttrDataType type;
            short valueLen = 0;
            short cchNameLen = 0;
            StringBuilder tempName = null;
            byte[] tempValue = null;

            // The loop runs one step past the array and uses stream 0 on that step for the
            // file-level attributes. For streams {1, 2}, it visits 1, 2, then 0.
            for (int streamNumberCounter = 0; streamNumberCounter <= streamNumbers.Length; ++streamNumberCounter)
            {

                if (streamNumberCounter == streamNumbers.Length)
                    streamNum = 0;
                else
                    streamNum = streamNumbers[streamNumberCounter];

                readerInfo.GetAttributeCount(streamNum, out attributeCount);

                for (short attributeCounter = 0; attributeCounter < attributeCount; ++attributeCounter)
                {

                    // Same size-then-fill call pair as the codec copy.
                    readerInfo.GetAttributeByIndex(attributeCounter, ref streamNum, null, ref cchNameLen, out type, null, ref valueLen);

                    tempName = new StringBuilder(cchNameLen);
                    tempValue = new byte[valueLen];
                    readerInfo.GetAttributeByIndex(attributeCounter, ref streamNum, tempName, ref cchNameLen, out type, tempValue, ref valueLen);

                    try
                    {
                        writerInfo.SetAttribute(streamNum, tempName.ToString(), type, tempValue, valueLen);
                    }
                    catch (Exception e)
                    {
                        // Only that one HRESULT from SetAttribute is ignored, which skips an
                        // attribute the writer refuses; any other failure is rethrown.
                        int hr = Marshal.GetHRForException(e);
                        if (unchecked((int)0x80070057) != hr) throw;
                    }
                }
            }
        }

        /// <summary>
        /// Copies scripts without shifting their times.
        /// </summary>
        protected void CopyScriptInHeader(IWMHeaderInfo readerInfo, IWMHeaderInfo writerInfo)
        {
            CopyScriptInHeader(readerInfo, writerInfo, 0);
        }

        /// <summary>
        /// Each script command is copied with its time moved by scriptTime, after its type and
        /// command lengths are read first.
        /// </summary>
        protected void CopyScriptInHeader(IWMHeaderInfo readerInfo, IWMHeaderInfo writerInfo, long scriptTime)
        {
            short scriptCount = 0;
            StringBuilder type = null;
            StringBuilder command = null;
            long time = 0;

            readerInfo.GetScriptCount(out scriptCount);
            for (short i = 0; i < scriptCount; ++i)
            {
                short typeLen = 0;
                short commandLen = 0;
                readerInfo.GetScript(i, null, ref typeLen, null, ref commandLen, out time);

                type = new StringBuilder(typeLen);
                command = new StringBuilder(commandLen);

                readerInfo.GetScript(i, type, ref typeLen, command, ref commandLen, out time);

                writerInfo.AddScript(type.ToString(), command.ToString(), time + scriptTime);
            }

        }

        /// <summary>
        /// Undoes a partial join: it ends and releases the writer, ignoring errors from EndWriting,
        /// and deletes the output file if it exists.
        /// </summary>
        protected void Cleanup(String output)
        {
            if (outputWriter != null)
            {
                try
                {
                    outputWriter.EndWriting();
                }
                catch (Exception) { }
                finally
                {
                    Marshal.ReleaseComObject(outputWriter);
                    // Nulling the field makes the end of Join skip EndWriting and release for a
                    // writer already released here.
                    outputWriter = null;
                }
            }

            if (File.Exists(output))
                File.Delete(output);
        }
    }
}
