using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using Fenletor.CalvaZa.Core.Model;
using Fenletor.CalvaZa.Core.Object;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.Resource;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Utils.File;
using Fenletor.CalvaZa.Core.View;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core.Business
{
    /// <summary>
    /// The export of the presentation with no media: its slides with their images and resources,
    /// and its metadata, saved by ExportSaver and made into the synchronization file, from the
    /// ribbon or from the command line.
    /// </summary>
    public class PresentationExporter
    {
        /// <summary>
        /// The export of the ribbon, into the output folder of the settings; an error is shown to
        /// the user. Then the post-record action.
        /// </summary>
        public static void ExportPresentation(SynchronizationSettings synchronizationSettings)
        {
            string file;
            try
            {
                file = Export(TimecoderAddIn.GetInstance().currentPowerpointApplication.ActivePresentation, synchronizationSettings, false);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Export failed: " + ex, "ERROR");
                Errors.ShowError(Messages.SaveException + "\n" + ex.Message);
                return;
            }
            // The export's own action (Ribbon's Export): the file is opened in the maker's program.
            PostRecordAction action = synchronizationSettings.PostRecordAction == PostRecordAction.PpaExportPresentation
                ? PostRecordAction.StartFenletorSoftware : synchronizationSettings.PostRecordAction;
            TimecoderAddIn.GetInstance().RunPostRecordAction(action, synchronizationSettings.PostRecordFenletorSoftwareToStart, file);
        }

        /// <summary>
        /// When PowerPoint was started with the product's export switch and a target
        /// (FileUtils.GetOutputFileName), exports the active presentation to that file with the
        /// slide settings and ends PowerPoint with the CalvaZaExitCodes value: ErrorOccured for
        /// an error of PowerPoint or of the files, UnknownError for any other.
        /// </summary>
        public static void ExportFromCommandLine()
        {
            if (FileUtils.GetOutputFileName() == string.Empty)
                return;

            SlidesSettings slides = TimecoderAddIn.GetInstance().settings.slideSettings;
            SynchronizationSettings synchronizationSettings = new SynchronizationSettings()
            {
                ExportPresentation = true,
                ImportKeywords = slides.synchronizeKeywords,
                ImportTranscripts = slides.synchronizeTranscripts,
                ImportTextBold = slides.KeywordsSearchFromTextBold,
                ImportTextItalic = slides.KeywordsSearchFromTextItalic,
                ImportTextUnderline = slides.KeywordsSearchFromTextUnderline,
                ImportQuotationMarks = slides.KeywordsSearchBetweenQuotationMarks,
                ImportComment = true,
                ImportTitle = true,
                ImportUrls = slides.ImportUrls,
                PostRecordAction = PostRecordAction.Nothing
            };

            int exitCode;
            try
            {
                Export(TimecoderAddIn.GetInstance().currentPowerpointApplication.ActivePresentation, synchronizationSettings, true);
                exitCode = CalvaZaExitCodes.ExportSucceded;
            }
            catch (IOException ex)
            {
                exitCode = ExportFailed(ex, CalvaZaExitCodes.ErrorOccured);
            }
            catch (UnauthorizedAccessException ex)
            {
                exitCode = ExportFailed(ex, CalvaZaExitCodes.ErrorOccured);
            }
            catch (COMException ex)
            {
                exitCode = ExportFailed(ex, CalvaZaExitCodes.ErrorOccured);
            }
            catch (Exception ex)
            {
                exitCode = ExportFailed(ex, CalvaZaExitCodes.UnknownError);
            }
            Trace.WriteLine("End of PowerPoint after the export, exit code " + exitCode, "INFO");
            Environment.Exit(exitCode);
        }

        private static int ExportFailed(Exception ex, int exitCode)
        {
            Trace.WriteLine("Export failed: " + ex, "ERROR");
            return exitCode;
        }

        /// <summary>
        /// Exports the presentation and returns its synchronization file: with autoExport, the
        /// target of the command line, else a file in the output folder of the settings.
        /// </summary>
        public static string Export(PowerPoint.Presentation presentation, SynchronizationSettings synchronizationSettings, bool autoExport)
        {
            DirectoryInfo temporaryDirectory;
            DirectoryInfo imagesDirectory;
            DirectoryTools.CreateTemporaryDirectory(out temporaryDirectory, out imagesDirectory);
            Trace.WriteLine("Export of " + presentation.Name + " in " + temporaryDirectory.FullName, "INFO");

            PresentationResources resources = new PresentationResources(synchronizationSettings);
            IObserver progress = null;
            try
            {
                progress = ShowResourceProgressDialog();
                resources.Attach(progress);
            }
            catch (Exception ex)
            {
                // No WPF (e.g. under Mono): the export goes on without its dialog.
                Trace.WriteLine("The progress dialog cannot be shown: " + ex.Message, "WARNING");
            }

            List<Slide> slides;
            try
            {
                slides = resources.GetSlides(presentation);
                Size size = Synchronizer.GetImageSize(presentation.PageSetup.SlideWidth / presentation.PageSetup.SlideHeight);
                foreach (Slide slide in slides)
                    slide.Images.Add(ExportSlideImage(presentation.Slides[slide.Identifier], size, imagesDirectory));
            }
            finally
            {
                if (progress != null)
                    CloseResourceProgressDialog(progress);
            }

            string baseFilename = FileUtils.GetBaseFileName(autoExport);
            IPresentationSaver saver = new ExportSaver(temporaryDirectory,
                                                       new DirectoryInfo(FileUtils.GetOutputDirectory(baseFilename, autoExport)),
                                                       baseFilename + FileUtils.GetFileExtension(autoExport), string.Empty);
            saver.Save(slides, new Dictionary<Event, int>(), new List<Model.Media>(), GetMetadata(presentation));
            return CreateSynchronizationFile(saver);
        }

        /// <summary>
        /// The last step of every save: the temporary folder of the saver becomes its
        /// synchronization file, in its output folder (created if needed). Returns the file.
        /// </summary>
        public static string CreateSynchronizationFile(IPresentationSaver saver)
        {
            saver.OutputDirectory.Create();
            string file = Path.Combine(saver.OutputDirectory.FullName, saver.SynchronizationFilename);
            Tools.CompressDirectory(saver.TemporaryDirectory, file);
            Trace.WriteLine("Synchronization file saved: " + file, "INFO");
            return file;
        }

        /// <summary>
        /// The metadata section of the presentation: its title, its number of slides and the date.
        /// </summary>
        public static IDictionary<string, List<Metadata>> GetMetadata(PowerPoint.Presentation presentation)
        {
            Dictionary<string, List<Metadata>> metadata = new Dictionary<string, List<Metadata>>();
            metadata.Add("presentation", new List<Metadata>()
            {
                new Metadata(Metadata.Types.Text, "title", Path.GetFileNameWithoutExtension(presentation.Name)),
                new Metadata(Metadata.Types.Number, "slides", presentation.Slides.Count.ToString()),
                new Metadata(Metadata.Types.Date, "date", DateTime.Now.ToString("d", new CultureInfo("en-US")))
            });
            return metadata;
        }

        /// <summary>
        /// The slide exported at the given size (its ratio within the images' size of the settings)
        /// into the images folder, as images\&lt;slide index&gt;.png.
        /// </summary>
        private static SlideImage ExportSlideImage(PowerPoint.Slide slide, Size size, DirectoryInfo imagesDirectory)
        {
            string fileName = slide.SlideIndex + ".png";
            slide.Export(Path.Combine(imagesDirectory.FullName, fileName), "PNG", size.Width, size.Height);
            return CreateSlideImage(1, Path.Combine(imagesDirectory.FullName, fileName), imagesDirectory.Name + "\\" + fileName,
                                    size.Width, size.Height);
        }

        /// <summary>
        /// The SlideImage of a PNG file, at relativePath in the synchronization file, with the SHA1
        /// checksum of the file (engine "sha1", as medias.xml names it).
        /// </summary>
        public static SlideImage CreateSlideImage(int identifier, string file, string relativePath, int width, int height)
        {
            SlideImage image = new SlideImage();
            image.Identifier = identifier;
            image.Format = ImageFormat.Png;
            image.Width = width;
            image.Height = height;
            image.RelativePath = relativePath;
            image.ChecksumEngine = "sha1";
            using (HashAlgorithm engine = new SHA1CryptoServiceProvider())
            using (FileStream stream = File.OpenRead(file))
                image.ChecksumValue = BitConverter.ToString(engine.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            return image;
        }

        /// <summary>
        /// Shows the progress of the resources on a thread of its own, so that it is drawn while
        /// PowerPoint's thread reads the slides.
        /// </summary>
        private static IObserver ShowResourceProgressDialog()
        {
            ResourceProgressDialog dialog = null;
            Exception error = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    dialog = new ResourceProgressDialog();
                    dialog.Closed += (sender, e) => dialog.Dispatcher.InvokeShutdown();
                    dialog.Show();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                shown.Set();
                if (error == null)
                    System.Windows.Threading.Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.WaitOne();
            if (error != null)
                throw error;
            return dialog;
        }

        private static void CloseResourceProgressDialog(IObserver progress)
        {
            ResourceProgressDialog dialog = (ResourceProgressDialog)progress;
            dialog.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                dialog.HasToClose = true;
                dialog.Close();
            }));
        }
    }
}
