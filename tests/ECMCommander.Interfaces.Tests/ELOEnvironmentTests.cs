/*
 * Verifies the folders and checkouts that ELOEnvironment derives from %AppData% and from
 * AppEngine.IXWrapperInterface for its two schemas. Each test gets a fresh temporary AppData
 * folder and an in-memory repository (user "admin", id 12, archive "Main"), both set in the
 * constructor. Dispose clears the connection and deletes the folder. Because both settings are
 * process-wide, the collection keeps these tests from running in parallel. The checkout tests
 * store nodes first, check them out by ID or GUID, and then inspect the document, its record file
 * and its timestamp.
 */
using System;
using System.IO;
using ECMCommander.Interfaces;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    /// <summary>
    /// Tests that set AppEngine.IXWrapperInterface or %AppData% run one at a time.
    /// </summary>
    [CollectionDefinition("Client environment", DisableParallelization = true)]
    public class ClientEnvironmentCollection { }

    [Collection("Client environment")]
    public class ELOEnvironmentTests : IDisposable
    {
        /// <summary>
        /// Ends with a directory separator, and the expected paths append the same backslash text
        /// to it, so they must match the environment's paths character for character.
        /// </summary>
        readonly string m_appData;
        readonly ELOIXWrapper m_repository = new ELOIXWrapper("admin", 12, "Main");

        public ELOEnvironmentTests()
        {
            // The code's backslashes stay part of one folder name on Linux, inside this folder.
            m_appData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_appData);
            // The environment's folders are rooted here, as every expected path below shows.
            Environment.SetEnvironmentVariable("AppData", m_appData);
            AppEngine.IXWrapperInterface = m_repository;
        }

        public void Dispose()
        {
            // Resetting the connection keeps this repository from leaking into later tests that
            // expect none.
            AppEngine.IXWrapperInterface = null;
            Directory.Delete(m_appData, true);
        }

        /// <summary>
        /// The temporary folder starts empty, so the existence check proves that building the
        /// environment or reading the property creates the folder.
        /// </summary>
        static void AssertFolder(string expected, string actual)
        {
            Assert.Equal(expected, actual);
            Assert.True(Directory.Exists(actual));
        }

        [Fact]
        public void FoldersOfTheConnectedUser()
        {
            ELOEnvironment office = new ELOEnvironment(ELOEnvironmentSchema.DigitalOffice);
            // The DigitalOffice base is the archive name followed by the user id, here "Main" and
            // 12 from m_repository.
            string officeBase = m_appData + @"\ELO Digital Office\Main\12";
            AssertFolder(Path.Combine(officeBase, "doccache"), office.CacheDir);
            AssertFolder(Path.Combine(officeBase, "checkout"), office.CheckoutDir);
            AssertFolder(Path.Combine(officeBase, "intray"), office.PostboxDir);
            Assert.Equal(".es8", office.ESWFileExtension);

            ELOEnvironment client = new ELOEnvironment(ELOEnvironmentSchema.WindowsClient);
            // The WindowsClient base is keyed by user name, and this base folder is itself the
            // postbox.
            string clientBase = m_appData + @"\Elo\Postbox\admin";
            AssertFolder(Path.Combine(clientBase, "ArcTmp"), client.CacheDir);
            AssertFolder(Path.Combine(clientBase, "Checkout"), client.CheckoutDir);
            AssertFolder(clientBase, client.PostboxDir);
            Assert.Equal(".esw", client.ESWFileExtension);
        }

        [Fact]
        public void FoldersWithoutAConnection()
        {
            // Without a connection, DigitalOffice falls back to "Unknown" and id 0, and
            // WindowsClient falls back to the process's user name.
            AppEngine.IXWrapperInterface = null;

            Assert.Equal(Path.Combine(m_appData + @"\ELO Digital Office\Unknown\0", "intray"), new ELOEnvironment(ELOEnvironmentSchema.DigitalOffice).PostboxDir);
            Assert.Equal(m_appData + @"\Elo\Postbox\" + Environment.UserName, new ELOEnvironment(ELOEnvironmentSchema.WindowsClient).PostboxDir);
        }

        /// <summary>
        /// Type 254 marks a document. DocumentID is 255 + id, so id 0 gives 255. The version's
        /// Extension "pdf" is stored without a dot.
        /// </summary>
        ELORepositoryNode StoreDocument(int id, string guid, DateTime updateDate, DateTime createDate, byte[] content)
        {
            ELORepositoryNode node = new ELORepositoryNode()
            {
                ID = id,
                Type = 254,
                GUID = guid,
                ShortName = "Offer",
                DocumentID = 255 + id,
                DocVersion = new ELODocVersion() { Extension = "pdf", UpdateDate = updateDate, CreateDate = createDate }
            };
            m_repository.StoreNode(node, content);
            return node;
        }

        [Fact]
        public void DigitalOfficeChecksADocumentOutOnce()
        {
            DateTime updated = new DateTime(2025, 3, 4, 5, 6, 7);
            StoreDocument(0, "{A}", updated, new DateTime(2024, 1, 1), new byte[] { 1, 2, 3 });
            // The second node shares the ShortName "Offer", so its checkout collides on the file
            // name, and its dates are MinValue.
            StoreDocument(1, "{B}", DateTime.MinValue, DateTime.MinValue, new byte[] { 4 });
            ELOEnvironment office = new ELOEnvironment(ELOEnvironmentSchema.DigitalOffice);

            // Checked out by the ID string; ReadNode also accepts the GUID.
            office.CheckoutDocument("0");

            // The DigitalOffice name is archive, underscore, ShortName and extension:
            // "Main_Offer.pdf", with the record "Main_Offer.es8" beside it.
            string document = Path.Combine(office.CheckoutDir, "Main_Offer.pdf");
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(document));
            Assert.Contains("GUID={A}", File.ReadAllLines(Path.Combine(office.CheckoutDir, "Main_Offer.es8")));
            // The file's write time is set to the version's UpdateDate.
            Assert.Equal(updated, File.GetLastWriteTime(document));
            // The second checkout uses the GUID rather than the ID, yet it is still refused, so
            // the check is per node and not per key.
            Exception again = Assert.ThrowsAny<Exception>(() => office.CheckoutDocument("{A}"));
            Assert.Contains("already checked out", again.Message);

            // Another document under the same name gets the next name with the counter.
            office.CheckoutDocument("{B}");
            // The colliding name gets the counter "_2" on both the document and its record.
            Assert.Equal(new byte[] { 4 }, File.ReadAllBytes(Path.Combine(office.CheckoutDir, "Main_Offer_2.pdf")));
            Assert.Contains("GUID={B}", File.ReadAllLines(Path.Combine(office.CheckoutDir, "Main_Offer_2.es8")));
        }

        [Fact]
        public void WindowsClientNamesTheCheckoutAfterTheDocumentId()
        {
            DateTime created = new DateTime(2024, 8, 9, 10, 11, 12);
            StoreDocument(0, "{C}", DateTime.MinValue, created, new byte[] { 9, 8 });
            ELOEnvironment client = new ELOEnvironment(ELOEnvironmentSchema.WindowsClient);

            client.CheckoutDocument("0");

            // DocumentID 255 is written as eight uppercase hex digits: "000000FF".
            string document = Path.Combine(client.CheckoutDir, "000000FF.pdf");
            Assert.Equal(new byte[] { 9, 8 }, File.ReadAllBytes(document));
            Assert.True(File.Exists(Path.Combine(client.CheckoutDir, "000000FF.esw")));
            // UpdateDate here is MinValue, and the file takes CreateDate instead.
            Assert.Equal(created, File.GetLastWriteTime(document));
            Exception again = Assert.ThrowsAny<Exception>(() => client.CheckoutDocument("0"));
            Assert.Contains("already checked out", again.Message);
        }
    }
}
