// Stand-in for Sysworx.Runtime.Wrappers.ELOIndexServerBS, the repository server's client wrapper
// library, which can't be had here: an in-memory repository that its caller fills. It holds only
// the members that the library calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using EloixClient.IndexServer;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace Sysworx.Runtime.Wrappers.ELOIndexServerBS
{
    /// <summary>
    /// The connection to the repository's index server.
    /// </summary>
    public interface IELOIXWrapper
    {
        string ActiveUserName { get; }
        int ActiveUserId { get; }
        string GetArcName();
        ELORepositoryNode ReadNode(string objectId, ReadNodeFlags flags);
        void DownloadDocument(string guid, Stream target, ref string extension, ELOTransferStatus status);
    }

    /// <summary>
    /// An in-memory repository: the caller stores nodes with their documents' bytes.
    /// </summary>
    public class ELOIXWrapper : IELOIXWrapper
    {
        string m_userName;
        int m_userId;
        string m_arcName;
        IXServicePortIFAuth m_indexServer = new IXServicePortIFAuth();
        Dictionary<ELORepositoryNode, byte[]> m_documents = new Dictionary<ELORepositoryNode, byte[]>();

        public ELOIXWrapper(string userName, int userId, string arcName)
        {
            m_userName = userName;
            m_userId = userId;
            m_arcName = arcName;
        }

        public string ActiveUserName
        {
            get { return m_userName; }
        }

        public int ActiveUserId
        {
            get { return m_userId; }
        }

        /// <summary>
        /// The index server's client API, holding the repository's sord types.
        /// </summary>
        public IXServicePortIFAuth IndexServer
        {
            get { return m_indexServer; }
        }

        public string GetArcName()
        {
            return m_arcName;
        }

        /// <summary>
        /// Stores a node with the bytes of its document.
        /// </summary>
        public void StoreNode(ELORepositoryNode node, byte[] document)
        {
            m_documents[node] = document;
        }

        /// <summary>
        /// Returns the stored node whose ID or GUID is objectId; the flags change nothing here.
        /// </summary>
        public ELORepositoryNode ReadNode(string objectId, ReadNodeFlags flags)
        {
            foreach (ELORepositoryNode node in m_documents.Keys)
                if (node.ID.ToString(CultureInfo.InvariantCulture) == objectId || node.GUID == objectId)
                    return node;
            throw new ArgumentException("No object with id #" + objectId + " in the repository");
        }

        /// <summary>
        /// Writes the document of the node with the given GUID into target.
        /// </summary>
        public void DownloadDocument(string guid, Stream target, ref string extension, ELOTransferStatus status)
        {
            byte[] document = m_documents[ReadNode(guid, 0)];
            target.Write(document, 0, document.Length);
        }
    }

    /// <summary>
    /// Holds the index server connection that the host sets after login.
    /// </summary>
    public static class AppEngine
    {
        public static IELOIXWrapper IXWrapperInterface { get; set; }
    }

    [Flags]
    public enum ReadNodeFlags
    {
        IncloseChildren = 1,
        IncludeParentSord = 2,
    }

    /// <summary>
    /// Progress of a transfer; nothing reads it here.
    /// </summary>
    public class ELOTransferStatus
    {
    }

    /// <summary>
    /// Writes and reads a node's checkout record, which lies beside the checked-out document under
    /// the document's name with Extension.
    /// </summary>
    public class ELOESWSerializer
    {
        public ELOESWSerializer(IELOIXWrapper ixWrapper)
        {
        }

        public string Extension { get; set; }

        /// <summary>
        /// Writes the node's fields as key=value lines.
        /// </summary>
        public void Save(string fileName, ELORepositoryNode node)
        {
            File.WriteAllLines(Path.ChangeExtension(fileName, Extension), new string[] {
                "ID=" + node.ID.ToString(CultureInfo.InvariantCulture),
                "Type=" + node.Type.ToString(CultureInfo.InvariantCulture),
                "GUID=" + node.GUID,
                "ShortName=" + node.ShortName,
                "DocumentID=" + node.DocumentID.ToString(CultureInfo.InvariantCulture),
                "InsertDate=" + node.InsertDate.ToString("o", CultureInfo.InvariantCulture) });
        }

        /// <summary>
        /// Reads the record of fileName back into a new node; throws when there is none.
        /// </summary>
        public ELORepositoryNode Load(string fileName)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.ChangeExtension(fileName, Extension)))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    fields[line.Substring(0, separator)] = line.Substring(separator + 1);
            }
            return new ELORepositoryNode()
            {
                ID = int.Parse(fields["ID"], CultureInfo.InvariantCulture),
                Type = int.Parse(fields["Type"], CultureInfo.InvariantCulture),
                GUID = fields["GUID"],
                ShortName = fields["ShortName"],
                DocumentID = int.Parse(fields["DocumentID"], CultureInfo.InvariantCulture),
                InsertDate = DateTime.Parse(fields["InsertDate"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
            };
        }
    }
}
