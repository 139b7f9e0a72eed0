/*
 * Stores the file named by the single argument as a type-254 document node in an in-memory
 * ELOIXWrapper, makes that wrapper the connection in AppEngine.IXWrapperInterface, then checks the
 * node out through an ELOEnvironment with the DigitalOffice schema. The node and its bytes are
 * stored and the connection is set before the checkout, which is given the node's GUID; ReadNode
 * matches a GUID as well as an ID and throws ArgumentException when neither is stored.
 */
using System;
using System.IO;
using ECMCommander.Interfaces;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace CheckoutExample
{
    /// <summary>
    /// Stores a file as a document in the stand-in repository, then checks it out the way the
    /// DigitalOffice client does.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Exactly one argument is accepted; anything else prints the usage and exits with code
            // 1.
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: CheckoutExample <file>");
                return 1;
            }

            string file = args[0];
            // The archive name "Main" and user id 1 are the values that the DigitalOffice folders
            // under %AppData% are named after.
            ELOIXWrapper repository = new ELOIXWrapper(Environment.UserName, 1, "Main");
            // Type 254 is the lowest value the node's Type rule counts as a document rather than a
            // folder.
            ELORepositoryNode node = new ELORepositoryNode()
            {
                ID = 4711,
                Type = 254,
                GUID = Guid.NewGuid().ToString("B"),
                ShortName = Path.GetFileNameWithoutExtension(file),
                DocumentID = 4711,
                DocVersion = new ELODocVersion() { Extension = Path.GetExtension(file), UpdateDate = File.GetLastWriteTime(file) }
            };
            repository.StoreNode(node, File.ReadAllBytes(file));
            // The host sets the connection after login.
            AppEngine.IXWrapperInterface = repository;

            ELOEnvironment environment = new ELOEnvironment(ELOEnvironmentSchema.DigitalOffice);
            environment.CheckoutDocument(node.GUID);
            Console.WriteLine("Checked out into: " + Path.GetFullPath(environment.CheckoutDir));
            // The actions come from the locally built node, not from one read back from the
            // repository.
            Console.WriteLine("Supported actions: " + node.GetSupportedExplorerActions());
            return 0;
        }
    }
}
