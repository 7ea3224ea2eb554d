/*
 * Builds and unpacks zip archives using SharpZipLib streams opened over file streams.
 * CompressFiles stores a list of files flat, under their base names. CompressDirectoryRecursive
 * walks a directory tree through addDirToArchive and can skip IMMAGINI folders. DecompressFile
 * extracts an archive and rejects entries that resolve outside the target folder. Each public
 * method rethrows any failure as a new Exception whose message is a fixed prefix plus the inner
 * message, so the original exception type is replaced.
 */
using System;
using System.IO;
using Java.Lang;
using Java.IO;
using ICSharpCode.SharpZipLib.Zip;

using SOLLETIX;

namespace belvobex.Core
{
    class Compress
    {
        /// <summary>
        /// Chunk size in bytes used to copy extracted entry data. Only DecompressFile uses it.
        /// </summary>
        static int BUFFER = 2048;

        /// <summary>
        /// Creates or overwrites FileZipOut and writes one entry per input file, in array order.
        /// </summary>
        public static void CompressFiles(string[] FilesIn, string FileZipOut)
        {
            try
            {
                ZipOutputStream result = new ZipOutputStream(new System.IO.FileStream(FileZipOut, System.IO.FileMode.Create));

                for (int i = 0; i < FilesIn.Length; i++)
                {
                    // Each file is read whole into memory before it is written.
                    byte[] input = System.IO.File.ReadAllBytes(FilesIn[i]);
                    // The entry name is the text after the last '/'. For example, "/a/b/c.xml"
                    // becomes "c.xml", so folder structure is dropped.
                    ZipEntry entry = new ZipEntry(FilesIn[i].Substring(FilesIn[i].LastIndexOf("/") + 1));
                    result.PutNextEntry(entry);
                    result.Write(input, 0, input.Length);
                }
                // Finish writes the zip central directory. Close then releases the file stream.
                result.Finish();
                result.Close();
            }
            catch (System.Exception ex)
            {
                // The inner exception is not kept, only its message text.
                throw new System.Exception("Errore in Compress.CompressFiles: " + ex.Message);
            }
        }
        public static void CompressDirectory(string DirectoryIn, string FileZipOut)
        {
            try
            {
                ZipOutputStream result = new ZipOutputStream(new System.IO.FileStream(FileZipOut, System.IO.FileMode.Create));
               
                ZipEntry entry = new ZipEntry(DirectoryIn);
                result.PutNextEntry(entry);
              
                result.Finish();
                result.Close();
            }
            catch(System.Exception ex)
            {
                throw new System.Exception("Errore in Compress.CompressFiles: " + ex.Message);
            }
        }


        /// <summary>
        /// Archives the whole tree under DirectoryIn. Subfolders named IMMAGINI, compared without
        /// case, are left out unless DirImmagini is true.
        /// </summary>
        public static void CompressDirectoryRecursive(string DirectoryIn, string FileZipOut, bool DirImmagini)
        {
            try
            {
                ZipOutputStream result = new ZipOutputStream(new System.IO.FileStream(FileZipOut, System.IO.FileMode.Create));
                Java.IO.File InDir = new Java.IO.File(DirectoryIn);
                // Recursion starts at the root folder itself. The root's own name is not added as
                // an entry.
                addDirToArchive(result, InDir, DirImmagini);

                result.Finish();
                result.Close();
            }
            catch(System.Exception ex)
            {
                throw new System.Exception("Errore in Compress.CompressDirectoryRecursive: " + ex.Message);
            }
        }
        /// <summary>
        /// Adds the files of the given directory and of its sub-directories
        /// to the zip archive. The IMMAGINI sub-directories are added
        /// only when DirImmagini is true.
        /// </summary>
        /// <param name="zos"> The ZipOutputStream to write to. It must already 
        /// be initialized. </param>
        /// <param name="srcFile"> The directory to add. </param>
        private static void addDirToArchive(ZipOutputStream zos, Java.IO.File srcFile, bool DirImmagini)
        {

           
            // Walks the children in the order ListFiles returns them. Folders are visited
            // depth-first, one after another.
            Java.IO.File[] files = srcFile.ListFiles();
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].IsDirectory)
                {
                    // The skip test applies at any depth, not only right under the root.
                    if(DirImmagini || files[i].Name.ToUpper() != "IMMAGINI")
                    {
                        addDirToArchive(zos, files[i], DirImmagini);
                    }
                }
                else
                {
                    try
                    {
                        // Files that vanish between listing and reading are skipped quietly.
                        if (!System.IO.File.Exists(files[i].AbsolutePath.ToString())) continue;

                        byte[] file = System.IO.File.ReadAllBytes(files[i].AbsolutePath.ToString());
                        // The entry path is the absolute path with every occurrence of
                        // PublicData.FilePathXML removed, placed under a fixed leading folder. For
                        // example, with FilePathXML "/x/" the file "/x/A/b.xml" becomes that
                        // folder plus "A/b.xml".
                        ZipEntry entry = new ZipEntry("/ZippyEvo/" + files[i].AbsolutePath.Replace(PublicData.FilePathXML, ""));
                        zos.PutNextEntry(entry);
                        zos.Write(file, 0, file.Length);
                        // Each entry is closed before the next one starts.
                        zos.CloseEntry();
                    }
                    catch (System.Exception ex)
                    {
                        // One unreadable file stops the whole archive. The exception passes
                        // through the recursion to the public method.
                        throw new System.Exception("Errore in Compress.CompressDirectoryRecursive: " + ex.Message );
                    }
                }
            }
        }



        /// <summary>
        /// Extracts every entry of FileZipIn under FileExstractPath and rebuilds the folder
        /// structure. Existing files with the same names are overwritten.
        /// </summary>
        public static void DecompressFile(string FileZipIn, string FileExstractPath)
        {
            try
            {
                // Adding a trailing slash keeps the entry-name concatenation and the prefix check
                // on a folder boundary.
                if (!FileExstractPath.EndsWith("/"))
                {
                    FileExstractPath = FileExstractPath + "/";
                }
                if (!System.IO.Directory.Exists(FileExstractPath))
                {
                    System.IO.Directory.CreateDirectory(FileExstractPath);
                }
                // The full form of the base is the reference for the containment check below.
                string basePath = System.IO.Path.GetFullPath(FileExstractPath);
                if (!basePath.EndsWith("/"))
                {
                    basePath = basePath + "/";
                }

                System.IO.FileStream fileStreamIn = new System.IO.FileStream(FileZipIn, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                ZipInputStream zipInStream = new ZipInputStream(fileStreamIn);

                // A null entry means the archive has no more entries, so an empty archive just
                // creates the folder.
                ZipEntry zipEntry = zipInStream.GetNextEntry();
                try
                {
                    while (zipEntry != null)
                    {
                        int size;
                        byte[] buffer = new byte[BUFFER];

                        // GetFullPath resolves ".." segments. An entry such as "../x.txt" resolves
                        // above basePath, fails the StartsWith test, and stops extraction with an
                        // error.
                        string destinazione = System.IO.Path.GetFullPath(FileExstractPath + zipEntry.Name);
                        if (!destinazione.StartsWith(basePath, System.StringComparison.Ordinal))
                        {
                            throw new System.Exception("Voce dell'archivio non valida: " + zipEntry.Name);
                        }

                        // Directory entries create their folder, and the parent folder of each
                        // file is created before the write.
                        if (zipEntry.IsDirectory)
                        {
                            System.IO.Directory.CreateDirectory(destinazione);
                            zipEntry = zipInStream.GetNextEntry();
                            continue;
                        }
                        // Creates the parent folders for entries whose names include subfolders
                        // that had no directory entry of their own.
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinazione));
                        using (System.IO.FileStream fileWriter = new System.IO.FileStream(destinazione, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                        {
                            // Reads until the current entry is finished. ZipInputStream returns 0
                            // at the end of each entry.
                            while ((size = zipInStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                fileWriter.Write(buffer, 0, size);
                            }
                        }
                        // GetNextEntry also moves past any unread remainder of the current entry.
                        zipEntry = zipInStream.GetNextEntry();
                    }
                }
                catch (ZipException e)
                {
                    // A ZipException becomes a plain Exception here, and the outer catch then adds
                    // the method prefix.
                    throw new System.Exception(e.Message);
                }
                finally
                {
                    // Both streams are closed whether extraction succeeds or fails.
                    fileStreamIn.Close();
                    zipInStream.Close();
                }
            }
            catch (System.Exception ex)
            {

                // Errors from creating the folder or opening the file also end up here.
                throw new System.Exception("Errore in Compress.DecompressFile: " + ex.Message);
            }
        }
    }
}
