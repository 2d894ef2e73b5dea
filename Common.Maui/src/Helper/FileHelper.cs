/*
 * Static helpers for picking, reading and saving files in a MAUI app, uploading and downloading
 * over FTP, and turning names into plain file names. LoadPicture has the longest path. It gets a
 * photo from the camera or gallery, shrinks it, writes it under filePath/subfolder and, if asked,
 * passes that local file to CopyFileToServerAsync. On Android and iOS, SaveFile turns its stream
 * into bytes through ConvertStreamToByteArray; elsewhere it uses the toolkit's save dialog. Most
 * methods catch their own exceptions and report failure through a null, a false flag, a fallback
 * value or a toast instead of throwing.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Storage;
using FluentFTP;
using Microsoft.Maui.Graphics.Platform;
using System.Runtime.Versioning;
using Common.Maui.Localization;
using Microsoft.Maui.Controls;
using FluentFTP.Client.BaseClient;

namespace Common.Maui.Helper;

public static class FileHelper
{
    /// <summary>
    /// Öffnet den Dateiauswahldialog, in fileTypes ohne "."
    /// </summary>
    public static async Task<FileResult?> PickFile(List<string> fileTypes)
    {
        // fileTypes only feed the title text and are not used as a filter; e.g. ["pdf", "csv"]
        // gives "Bitte Datei wählen (pdf, csv)", and an empty list gives the plain title.
        PickOptions options = new PickOptions
        {
            PickerTitle = fileTypes.Count > 0
                ? $"Bitte Datei wählen ({string.Join(", ", fileTypes)})"
                : $"Bitte Datei wählen" 
        };
        
        // Resolves to null when the user cancels the dialog.
        return await FilePicker.Default.PickAsync(options);
    }

    /// <summary>
    /// Liest Stream des FileResults
    /// </summary>
    public static async Task<Stream?> ReadFile(FileResult? pickResult)
    {
        try
        {
            // Null input and any failure while opening both yield null, so callers cannot tell
            // them apart.
            return pickResult is null ? null : await pickResult.OpenReadAsync();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Speicherung von Datei mittels Speicherdialog.
    /// </summary>
    [SupportedOSPlatform("windows")]
    [SupportedOSPlatform("android26.0")]
    [SupportedOSPlatform("ios14.0")]
    public static async Task SaveFile(string filePath, string fileName, MemoryStream stream, CancellationToken cancellationToken)
    {        
        try
        {
            // On Android and iOS no dialog is shown, and the bytes go straight to
            // filePath/fileName, which must be writable there.
            if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                string filePathName = Path.Combine(filePath, fileName);
                // ConvertStreamToByteArray disposes the stream it reads, so the caller's
                // MemoryStream is closed after this branch.
                await File.WriteAllBytesAsync(filePathName, ConvertStreamToByteArray(stream), cancellationToken);
                await Toast.Make($"{CommonResource.SuccessfulWrittenData} nach:\r\n{filePathName}", ToastDuration.Short, 14).Show(cancellationToken);
            }
            else
            {
                // Here filePath is only the starting folder of the dialog, and the user picks the
                // final place, which is why the toast shows result.FilePath.
                FileSaverResult result = await FileSaver.Default.SaveAsync(filePath, fileName, stream, cancellationToken);
                if (result.IsSuccessful)
                {
                    await Toast.Make($"{CommonResource.SuccessfulWrittenData} nach:\r\n{result.FilePath}", ToastDuration.Short, 14).Show(cancellationToken);
                }
                else
                {
                    await Toast.Make($"{CommonResource.ErrorWritingData}", ToastDuration.Short, 14).Show(cancellationToken);
                }
            }
        }
        catch (Exception e)
        {
            // Errors are only logged, and the caller gets a completed task either way.
            Console.Error.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Returns (true, final file name) after a local save, the upload's flag with the file name
    /// when uploading, (false, "") when no photo was chosen, and (false, exception message) on any
    /// error.
    /// </summary>
    public static async Task<(bool isSuccess, string message)> LoadPicture(string filePath, string subfolder, bool isUploadEnabled,
        int newSize, string ftpServerPath, string ftpUser, string ftpPassword,
        string fileName, string host, string relativePath, CancellationToken cancellationToken, bool withCamera = false)
    {
        try
        {
            FileResult? fileResult;
            if (withCamera)
            {
                // Without capture support the gallery picker is used even when withCamera is set.
                if (MediaPicker.Default.IsCaptureSupported)
                {
                    fileResult = await MediaPicker.Default.CapturePhotoAsync();
                }
                else
                {
                    fileResult = await MediaPicker.Default.PickPhotoAsync(
                        new MediaPickerOptions { Title = "Bild auswählen" });
                }
            }
            else
            {
                fileResult = await MediaPicker.Default.PickPhotoAsync(
                    new MediaPickerOptions { Title = "Bild auswählen" });
            }

            // A cancelled picker yields null, and the empty message lets the caller tell this
            // apart from an error.
            if (fileResult == null)
            {
                return new (false, string.Empty);
            }

            if (string.IsNullOrEmpty(fileName))
            {
                fileName = fileResult.FileName;
            }
            else
            {
                // A given fileName gets the picked file's extension, e.g. "profile" plus
                // "IMG_01.jpg" becomes "profile.jpg". A picked name without a dot makes Substring
                // throw, which ends in the catch below.
                fileName += fileResult.FileName.Substring(fileResult.FileName.LastIndexOf('.'));
            }

            using Stream? stream = await fileResult.OpenReadAsync();
            {
                // Scales the picture so its longer side is at most newSize; true drops the
                // original image.
                IImage image = PlatformImage.FromStream(stream).Downsize(newSize, true);
                if (!Directory.Exists(Path.Combine(filePath, subfolder)))
                {
                    Directory.CreateDirectory(Path.Combine(filePath, subfolder));
                }

                // File.Create overwrites an existing file of the same name.
                using (FileStream s = File.Create(Path.Combine(filePath, subfolder, fileName)))
                {
                    image.Save(s);
                }

                // Datei auf Server laden
                if (isUploadEnabled)
                {                    
                    (bool isSuccess, string message) copyFileToServerAsync = await CopyFileToServerAsync(Path.Combine(filePath, subfolder, fileName), subfolder, fileName, ftpServerPath, ftpUser, ftpPassword, host, relativePath);
                    // The message is the local file name, not the server path that the upload
                    // reports.
                    return new (copyFileToServerAsync.isSuccess, fileName);
                }
                else
                {
                    return new (true, fileName);
                }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return new (false, e.Message);
        }
    }

    /// <summary>
    /// Stram aus stackoverflow
    /// </summary>
    public static Byte[] ConvertStreamToByteArray(Stream stream)
    {
        // Zero is kept for streams that cannot seek, whose position is never changed or restored.
        long originalPosition = 0;

        if (stream.CanSeek)
        {
            originalPosition = stream.Position;
            // Reading starts at the beginning, so bytes before the current position are included.
            stream.Position = 0;
        }

        try
        {
            var readBuffer = new byte[4096];

            var totalBytesRead = 0;
            int bytesRead;

            // Each Read appends after the bytes already read, and only a return of 0 ends the
            // loop.
            while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
            {
                totalBytesRead += bytesRead;

                // A full buffer may just mean the length is an exact multiple of its size, so one
                // extra byte is read to find out before growing.
                if (totalBytesRead == readBuffer.Length)
                {
                    var nextByte = stream.ReadByte();
                    if (nextByte != -1)
                    {
                        // Example: a 5000-byte stream fills 4096 bytes, and ReadByte gets the next
                        // byte. The buffer doubles to 8192 with that byte at index 4096. Later
                        // reads add 903 bytes, up to 5000, and then a read returns 0.
                        var temp = new byte[readBuffer.Length * 2];
                        Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                        Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                        readBuffer = temp;
                        totalBytesRead++;
                    }
                }
            }

            var buffer = readBuffer;
            // The result is cut to the bytes read, so the example returns 5000 bytes, not 8192.
            if (readBuffer.Length != totalBytesRead)
            {
                buffer = new byte[totalBytesRead];
                Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
            }

            return buffer;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            // On a read error the caller gets a zero-filled 4096-byte array rather than an
            // exception.
            return new byte[4096];
        }
        finally
        {
            // The position is restored and then the stream is disposed, so the caller cannot read
            // it afterwards.
            if (stream.CanSeek)
            {
                stream.Position = originalPosition;
            }
            stream.Dispose();
        }
    }

    public static async Task<(bool isSuccess, string message)> CopyFileToServerAsync(string sourcePath, string subfolder, string fileName, string ftpServerPath, string ftpUser, string ftpPassword, string host, string ftpRelativePath)
    {
        // Built before the try so the catch can return it as well; it is the message whether or
        // not the upload succeeds.
        string fullTargetPath = $"{ftpServerPath}/{subfolder}/{fileName}";
        try
        {
            // The upload goes to this path on the FTP login, while ftpServerPath only forms the
            // reported address.
            string remotePath = $"{ftpRelativePath}/{subfolder}/{fileName}";
            // A fresh token is never cancelled, so connect and upload run until they finish or
            // fail.
            CancellationToken token = new CancellationToken();
            using AsyncFtpClient ftp = new AsyncFtpClient(host, ftpUser, ftpPassword);
            ftp.Config.EncryptionMode = FtpEncryptionMode.Auto;
            await ftp.Connect(token);
            // Overwrite replaces an existing remote file, true creates missing remote folders, and
            // Retry uploads again when verification fails. Only FtpStatus.Success counts as
            // success.
            var ftpRes = await ftp.UploadFile(sourcePath, remotePath, FtpRemoteExists.Overwrite, true, FtpVerify.Retry, null, token);
            await ftp.Disconnect();
            ftp.Dispose();
            return new(ftpRes == FtpStatus.Success, fullTargetPath);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return new(false, fullTargetPath);
        }
    }

    public static async Task<Stream?> DownloadFileFromFtp(string ftpRelativePath, string fileName, string ftpUser, string ftpPassword, string host)
    {
        try
        {
            // Parts are joined with a single slash, e.g. "images" and "a.jpg" give "images/a.jpg".
            string remotePath = ftpRelativePath + "/" + fileName;
            CancellationToken token = new CancellationToken();
            using AsyncFtpClient ftp = new AsyncFtpClient(host, ftpUser, ftpPassword);
            ftp.Config.EncryptionMode = FtpEncryptionMode.Auto;
            await ftp.Connect(token);
            // The whole file is held in memory, and the caller owns the returned stream and must
            // dispose it.
            Stream fileStream = new MemoryStream();
            await ftp.DownloadStream(fileStream, remotePath, token: token);
            // Rewound so the caller reads from the first byte instead of the end.
            fileStream.Position = 0;
            await ftp.Disconnect();
            ftp.Dispose();
            return fileStream;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            // Any connection or transfer error gives null.
            return null;
        }
    }

    /// <summary>
    /// Makes a name fit for a file name by dropping spaces and punctuation and spelling out
    /// umlauts; e.g. "Müller &amp; Söhne" becomes "MuellerSoehne".
    /// </summary>
    public static string NormalizeName(string name)
    {
        // Replacements run in this order, so "o?" becomes "oe" before "?" is stripped further
        // down. Both the en dash and the hyphen are removed.
        return name
            .Replace(" ", "")
            .Replace("o?", "oe")
            .Replace("ö", "oe")
            .Replace("ä", "ae")
            .Replace("ü", "ue")
            .Replace("Ö", "Oe")
            .Replace("Ä", "Ae")
            .Replace("Ü", "Ue")
            .Replace("é", "e")
            .Replace("è", "e")
            .Replace("ß", "ss")
            .Replace(",", "")
            .Replace(":", "")
            .Replace("(", "")
            .Replace(")", "")
            .Replace("/", "")
            .Replace("&", "")
            .Replace("!", "")
            .Replace("?", "")
            .Replace("$", "")
            .Replace("–", "")
            .Replace("-", "");
    }
}
