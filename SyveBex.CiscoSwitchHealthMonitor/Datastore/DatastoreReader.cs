/*
 * Loads the switch inventory from an XML file into a tree of Group and Switch nodes. Read
 * validates the file against a schema embedded in the assembly while loading it. It takes the
 * first group under the groups element as the root. PopulateGroup then walks the children
 * recursively, building nested groups through ReadGroup and leaf switches through ReadSwitch. The
 * layout it expects is the one DatastoreWriter produces.
 */
using System.Diagnostics.Contracts;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Datastore
{
    public sealed class DatastoreReader
    {

        /// <summary>
        /// Path of the XML file to load; the contract invariant requires it to be non-null.
        /// </summary>
        private readonly string file;

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.file != null);
        }

        public DatastoreReader(string file)
        {
            this.file = file;
        }

        public Group Read()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            // GetManifestResourceStream returns null when no resource has this exact name, and
            // creating the schema reader then fails, so the name must match the embedded schema.
            using (Stream schemaStream = assembly.GetManifestResourceStream("SyveBex.CiscoSwitchHealthMonitor.DatastoreSchema.xsd"))
            using (XmlReader schemaReader = XmlReader.Create(schemaStream))
            {
                XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
                xmlReaderSettings.Schemas.Add(string.Empty, schemaReader);
                // Schema validation is on and no validation handler is attached, so a file that
                // breaks the schema makes Load throw instead of giving a document.
                xmlReaderSettings.ValidationType = ValidationType.Schema;

                using (XmlReader xmlReader = XmlReader.Create(this.file, xmlReaderSettings))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(xmlReader);

                    // Only the first group element directly under groups is read; it becomes the
                    // root, and the rest of the tree hangs off it.
                    XmlNode rootGroupNode = document.SelectSingleNode("groups/group");
                    Group rootGroup = ReadGroup(rootGroupNode);
                    this.PopulateGroup(rootGroup, rootGroupNode);

                    return rootGroup;
                }
            }
        }

        private void PopulateGroup(Group group, XmlNode parentNode)
        {
            foreach (XmlNode node in parentNode)
            {
                switch (node.LocalName)
                {
                    case "group":
                        Group childGroup = ReadGroup(node);
                        // The child group is filled through the same recursion before it is
                        // attached, so nesting depth is limited only by the call stack.
                        this.PopulateGroup(childGroup, node);
                        group.Add(childGroup);
                        continue;
                    case "switch":
                        Switch theSwitch = ReadSwitch(node);
                        group.Add(theSwitch);
                        continue;
                }

                // Any child that is neither group nor switch ends up here, including an XML
                // comment, and the whole load fails.
                throw new XmlException("Invalid XML node encountered.");
            }
        }

        private static Group ReadGroup(XmlNode node)
        {
            string groupName = node.Attributes["name"].Value;
            return new Group(groupName);
        }

        private static Switch ReadSwitch(XmlNode node)
        {
            string addressString = node.Attributes["address"].Value;

            IPAddress address;
            // An address that does not parse fails the load with an XmlException rather than
            // skipping that switch.
            if (!IPAddressHelper.TryParse(addressString, out address))
            {
                throw new XmlException("Invalid XML node encountered. IP address is not valid.");
            }

            // hostname is optional; a missing attribute gives an empty host name, as the
            // one-argument Switch constructor also does.
            string hostName = string.Empty;
            XmlAttribute hostNameAttribute = node.Attributes["hostname"];
            if (hostNameAttribute != null) hostName = hostNameAttribute.Value;

            return new Switch(address, hostName);
        }

    }

}
