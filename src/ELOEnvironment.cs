/*
 * Resolves per-user local folders for one of two ELO client layouts and checks repository
 * documents out into them. The constructor takes the user name, user id and archive name from
 * AppEngine.IXWrapperInterface when it is set; otherwise it uses the Windows user name, id 0 and
 * "Unknown". It then builds the base folder under %AppData% and creates it. The directory
 * properties combine that base with a subfolder name that depends on the schema, and they create
 * the folder on each read. CheckoutDocument reads a node through the same wrapper, picks a free
 * local name, saves the node with ELOESWSerializer and downloads the content.
 */
using System;
using System.IO;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Represents the ELO environment for windows client and ELO DO;
    /// </summary>
    public class ELOEnvironment
    {
        /// <summary>
        /// ".esw" for WindowsClient and ".es8" for DigitalOffice. It is set only in those two
        /// branches of the constructor.
        /// </summary>
        string m_eswFileExtension;
        ELOEnvironmentSchema m_schema;
        string m_basePath;
        string m_userName;
        int m_userId;
        string m_arcName;

        public ELOEnvironment(ELOEnvironmentSchema schema)
        {
            m_schema = schema;

            // The archive name and user id only feed the DigitalOffice base path. The user name
            // only feeds the WindowsClient base path.
            if(AppEngine.IXWrapperInterface!=null)
            {
                m_userName = AppEngine.IXWrapperInterface.ActiveUserName;
                m_userId = AppEngine.IXWrapperInterface.ActiveUserId;
                m_arcName = AppEngine.IXWrapperInterface.GetArcName();
            }
            else
            {
                m_userName = Environment.UserName;  //Default UserName
                m_userId = 0;
                m_arcName = "Unknown";
            }
            if (schema == ELOEnvironmentSchema.WindowsClient)
            {
                m_basePath = Environment.ExpandEnvironmentVariables(@"%AppData%\Elo\Postbox\" + m_userName);
                m_eswFileExtension = ".esw";
            }
            else if (schema == ELOEnvironmentSchema.DigitalOffice)
            {
                // For archive "Arc" and user id 5 this expands to the roaming AppData folder plus
                // \ELO Digital Office\Arc\5.
                m_basePath = Environment.ExpandEnvironmentVariables(@"%AppData%\ELO Digital Office\" + m_arcName + @"\" + m_userId);
                m_eswFileExtension = ".es8";
            }

            // CreateDirectory also creates any missing parent folders.
            if (Directory.Exists(m_basePath) == false)
                Directory.CreateDirectory(m_basePath);
        }

        /// <summary>
        /// Returns the cache directory for the current user
        /// </summary>
        public string CacheDir
        {
            get
            {
                var tmp = m_basePath;
                // DigitalOffice keeps cached files in "doccache", and the Windows client keeps
                // them in "ArcTmp".
                if (m_schema == ELOEnvironmentSchema.DigitalOffice)
                {
                    tmp = Path.Combine(tmp, "doccache");

                }
                else
                {
                    tmp = Path.Combine(tmp, "ArcTmp");
                    
                }
                if (Directory.Exists(tmp) == false)
                    Directory.CreateDirectory(tmp);

                return tmp;
            }
        }

        /// <summary>
        /// Returns the checkout directory for the current user
        /// </summary>
        public string CheckoutDir
        {
            get
            {
                var tmp = m_basePath;
                if (m_schema == ELOEnvironmentSchema.DigitalOffice)
                    tmp = Path.Combine(tmp, "checkout");
                else
                    tmp = Path.Combine(tmp, "Checkout");

                if (Directory.Exists(tmp) == false)
                    Directory.CreateDirectory(tmp);
                return tmp;
            }
        }

        /// <summary>
        /// Checkout a document with given id
        /// </summary>
        /// <param name="objectId"></param>
        public void CheckoutDocument(string objectId)
        {
            IELOIXWrapper ixi = AppEngine.IXWrapperInterface;
            // The node's DocVersion supplies the file extension and timestamp used below, and its
            // GUID identifies the content to download.
            ELORepositoryNode repNode = ixi.ReadNode(objectId, ReadNodeFlags.IncloseChildren|ReadNodeFlags.IncludeParentSord);
            // The local file later gets this timestamp: the version's update date, else its create
            // date, else (also without a version) the node's own insert date.
            if (repNode.DocVersion != null && repNode.DocVersion.UpdateDate != DateTime.MinValue)
                repNode.InsertDate = repNode.DocVersion.UpdateDate;
            else if (repNode.DocVersion != null && repNode.DocVersion.CreateDate != DateTime.MinValue)
                repNode.InsertDate = repNode.DocVersion.CreateDate;
            string fileName=null;
            // This default is used when the node has no version or the version has an empty
            // extension.
            string fileExt = ".bin";
            string localFileName=null;
            bool _already_checked_out = false;
            ELOESWSerializer serializer = new ELOESWSerializer(ixi);

            if(repNode.DocVersion!=null && string.IsNullOrEmpty(repNode.DocVersion.Extension)==false)
                fileExt = repNode.DocVersion.Extension;

            // Extensions stored without a dot are normalized, so "pdf" becomes ".pdf".
            if(!fileExt.StartsWith("."))
                fileExt = "."+fileExt;                

            if(m_schema==ELOEnvironmentSchema.DigitalOffice)
            {
                serializer.Extension = ".es8"; //Force ELO 10 schema
                // With archive "Arc", short name "Invoice" and ".pdf" this gives
                // "Arc_Invoice.pdf".
                fileName = ixi.GetArcName() + "_" + repNode.ShortName + fileExt;
                int cnt = 1;
                // Existing files are probed one by one. A file that loads as the same GUID means
                // the node is already checked out; any other file moves the name on. The loop ends
                // when the name is free or on that match.
                do
                {
                    localFileName = Path.Combine(this.CheckoutDir, fileName);
                    if(File.Exists(localFileName)==true)
                    {
                        try
                        {
                            ELORepositoryNode checkedOutNode = serializer.Load(localFileName);
                            if(checkedOutNode.GUID.CompareTo(repNode.GUID)==0)
                            {
                                _already_checked_out = true;
                                break;
                            }
                        }
                        catch { }
                        // Reached for a file holding another GUID, or one the serializer could not
                        // load. The counter is appended to the current name, so "Arc_Invoice.pdf"
                        // becomes "Arc_Invoice_2.pdf" and then "Arc_Invoice_2_3.pdf".
                        fileName = Path.GetFileNameWithoutExtension(fileName) + "_" + (cnt + 1) + fileExt;
                        cnt++;
                    }                
                }
                while (File.Exists(localFileName));
            }

            else if (m_schema == ELOEnvironmentSchema.WindowsClient)
            {
                serializer.Extension = ".esw"; //Force ELO sch_0500 schema
                // The document id becomes eight uppercase hex digits, so id 255 with ".pdf" gives
                // "000000FF.pdf".
                fileName = repNode.DocumentID.ToString("X8") + fileExt;
                localFileName = Path.Combine(CheckoutDir, fileName);
                // Any file at that path counts as a checkout here. Unlike the DigitalOffice
                // branch, no GUID is compared.
                if (File.Exists(localFileName))
                    _already_checked_out = true;
            }
            //if already checked out?
            if (_already_checked_out)
                throw new Exception("Object with id #" + objectId + " already checked out");


            //Create checkout file for elo tray
            serializer.Save(localFileName, repNode);

            //Download the file
            using(FileStream fs = new FileStream(localFileName, FileMode.Create, FileAccess.Write))
            {
                ELOTransferStatus ts = new ELOTransferStatus();
                // fileExt is passed by reference, so the wrapper may change it during the
                // download.
                ixi.DownloadDocument(repNode.GUID, fs, ref fileExt,ts);
            }
            // Applies the timestamp chosen at the top: the version's update date, else its create
            // date, else the node's insert date.
            File.SetLastWriteTime(localFileName, repNode.InsertDate);
        }

        /// <summary>
        /// Returns the SORDFILE extension for environment
        /// </summary>
        public string ESWFileExtension
        {
            get { return m_eswFileExtension; }
        }

        /// <summary>
        /// Returns the postbox directory for the current user
        /// </summary>
        public string PostboxDir
        {
            // For DigitalOffice the postbox is the "intray" subfolder. For the Windows client it
            // is the base folder itself.
            get 
            {
                string tmp = m_basePath;
                if (m_schema == ELOEnvironmentSchema.DigitalOffice)
                    tmp = Path.Combine(tmp, "intray");

                if (Directory.Exists(tmp) == false)
                    Directory.CreateDirectory(tmp);

                return tmp;
            }
        }

        public ELOEnvironmentSchema Schema
        {
            get { return m_schema; }
        }
    }
}
