// Stand-in for EloixClient.IndexServer, the index server's client API, which can't be had here.
// It holds the sord types that its caller adds, and only the members that the library calls.
using System.Collections.Generic;

namespace EloixClient.IndexServer
{
    /// <summary>
    /// The index server's service port.
    /// </summary>
    public class IXServicePortIFAuth
    {
        List<SordType> m_sordTypes = new List<SordType>();

        /// <summary>
        /// The repository's sord types, in the order the server returns them.
        /// </summary>
        public List<SordType> SordTypes
        {
            get { return m_sordTypes; }
        }

        /// <summary>
        /// Returns all sord types with their icons; nothing is locked.
        /// </summary>
        public SordType[] checkoutSordTypes(object clientInfo, SordTypeC members, LockC lockType)
        {
            return m_sordTypes.ToArray();
        }
    }

    public enum SordTypeC
    {
        mbAllICO,
    }

    public enum LockC
    {
        NO,
    }

    /// <summary>
    /// An object type of the repository with its icon.
    /// </summary>
    public class SordType
    {
        public int id;
        public FileData icon;
    }

    public class FileData
    {
        public byte[] data;
    }
}
