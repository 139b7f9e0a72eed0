// Stand-in for the objects of Sysworx.Runtime.Wrappers.ELOIndexServerBS, the repository server's
// client wrapper library, which can't be had here. It holds only the members that the library
// calls; the classes that are only named in signatures are empty.
using System;

namespace Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects
{
    /// <summary>
    /// A folder or document of the repository.
    /// </summary>
    public class ELORepositoryNode
    {
        public int ID { get; set; }
        /// <summary>
        /// The sord type: below 254 or 9999 for folders, else a document type.
        /// </summary>
        public int Type { get; set; }
        public string GUID { get; set; }
        public string ShortName { get; set; }
        public int DocumentID { get; set; }
        public DateTime InsertDate { get; set; }
        public ELODocVersion DocVersion { get; set; }
    }

    /// <summary>
    /// A version of a document.
    /// </summary>
    public class ELODocVersion
    {
        public DateTime UpdateDate { get; set; }
        public DateTime CreateDate { get; set; }
        public string Extension { get; set; }
    }

    public class ELOClipboardEntry
    {
    }

    public class ELOColorList
    {
    }

    public class ELOUserInfo
    {
    }

    public class ELOWorkflowDiagram
    {
    }

    public class ELOWorkflowNode
    {
    }
}
