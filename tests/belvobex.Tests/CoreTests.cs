/*
 * Tests three utilities from belvobex.Core: GestSecurity's string encryption round trip, Compress
 * zipping and unzipping files and folders, and Stampe.GetNomeModulo splitting a stored module
 * name. The zip tests each work in their own temporary folder and remove it in a finally block, so
 * a failed assertion leaves nothing behind.
 */
using System;
using System.IO;
using belvobex.Core;
using Xunit;

namespace belvobex.Tests
{
    public class CoreTests
    {
        [Fact]
        public void LicenceFileLinesDecryptToWhatWasEncrypted()
        {
            string riga = GestSecurity.EncryptString("31/12/2026");
            Assert.DoesNotContain("2026", riga);
            // Encrypting the same text twice gives different strings, so each call mixes in
            // something that changes per call, yet DecryptString must still recover the text.
            Assert.NotEqual(riga, GestSecurity.EncryptString("31/12/2026"));
            // The blocks are zero-padded, which is why the callers strip "\0".
            Assert.Equal("31/12/2026", GestSecurity.DecryptString(riga).Replace("\0", ""));
        }

        [Fact]
        public void ZippedFilesComeBackWhole()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) makes the folder unique to this
            // run.
            string dir = Path.Combine(Path.GetTempPath(), "core-zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string a = Path.Combine(dir, "A.XML"), b = Path.Combine(dir, "B.TXT");
                File.WriteAllText(a, "<LIST/>");
                // 5000 zero bytes: only the length is checked after extraction.
                File.WriteAllBytes(b, new byte[5000]);
                string zip = Path.Combine(dir, "out.zip");
                Compress.CompressFiles(new[] { a, b }, zip);

                string estratti = Path.Combine(dir, "estratti");
                // The "estratti" folder is not created beforehand, so this test expects
                // DecompressFile to create it.
                Compress.DecompressFile(zip, estratti);
                Assert.Equal("<LIST/>", File.ReadAllText(Path.Combine(estratti, "A.XML")));
                Assert.Equal(5000, new FileInfo(Path.Combine(estratti, "B.TXT")).Length);
            }
            finally
            {
                // Recursive delete removes the zip, the sources and everything extracted.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ZippedFoldersComeBackWithTheirFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "core-zipdir-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string zip = Path.Combine(dir, "MODULI.ZIP");
                using (var archivio = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
                {
                    // An explicit zero-length directory entry, with its trailing slash, precedes a
                    // file inside it; extraction must rebuild LOGHI as a folder rather than write
                    // the entry as a file.
                    archivio.CreateEntry("LOGHI/");
                    using (var w = new StreamWriter(archivio.CreateEntry("LOGHI/ORDMaster.TXT").Open()))
                        w.Write("5");
                }

                string estratti = Path.Combine(dir, "estratti");
                Compress.DecompressFile(zip, estratti);
                Assert.Equal("5", File.ReadAllText(Path.Combine(estratti, "LOGHI", "ORDMaster.TXT")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// "p_FATT" gives customised true and the name "FATT" without the prefix; "FATT" gives
        /// false and the name unchanged.
        /// </summary>
        [Theory]
        [InlineData("p_FATT", true, "FATT")]
        [InlineData("FATT", false, "FATT")]
        public void StoredModuleNamesTellCustomisedModules(string modulo, bool personalizzato, string nome)
        {
            Stampe.GetNomeModulo(modulo, out bool p, out string n);
            Assert.Equal(personalizzato, p);
            Assert.Equal(nome, n);
        }
    }
}
