/*
 * Saves a Group tree to an XML file in the layout DatastoreReader reads back. The layout is a
 * groups element holding one root group, with nested group elements and switch elements that carry
 * address and hostname attributes. Write builds the whole document in memory and fills it
 * recursively through PopulateXmlDocument. Only after that does it write the document out.
 */
using System.Diagnostics.Contracts;
using System.Xml;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Datastore
{

    public sealed class DatastoreWriter
    {

        private readonly string file;

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.file != null);
        }

        public DatastoreWriter(string file)
        {
            this.file = file;
        }

        public void Write(Group root)
        {
            XmlDocument xmlDocument = new XmlDocument();

            XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", "yes");
            xmlDocument.AppendChild(xmlDeclaration);

            XmlElement groupsElement = xmlDocument.CreateElement("groups");
            xmlDocument.AppendChild(groupsElement);

            XmlElement rootElement = xmlDocument.CreateElement("group");
            rootElement.SetAttribute("name", root.Name);
            groupsElement.AppendChild(rootElement);

            this.PopulateXmlDocument(root, rootElement);

            // Output is tab-indented with CRLF line ends; XmlWriter.Create on a path replaces any
            // existing file.
            XmlWriterSettings xmlSettings = new XmlWriterSettings { Indent = true, IndentChars = "\t", NewLineChars = "\r\n" };
            using (XmlWriter xmlWriter = XmlWriter.Create(this.file, xmlSettings))
            {
                xmlDocument.WriteTo(xmlWriter);
                xmlWriter.Flush();
            }
        }

        private void PopulateXmlDocument(Group group, XmlNode parentNode)
        {
            // Within each group the switches are written before the subgroups, so a reload sees
            // them in that order.
            foreach (Switch theSwitch in group.Switches)
            {
                XmlElement switchElement = parentNode.OwnerDocument.CreateElement("switch");
                switchElement.SetAttribute("address", theSwitch.IP.ToString());
                // hostname is always written, even when empty; the reader turns an empty attribute
                // back into an empty string.
                switchElement.SetAttribute("hostname", theSwitch.HostName);
                parentNode.AppendChild(switchElement);
            }

            foreach (Group childGroup in group.Groups)
            {
                XmlElement groupElement = parentNode.OwnerDocument.CreateElement("group");
                groupElement.SetAttribute("name", childGroup.Name);
                // Recurses before appending, so each group element is complete when it joins its
                // parent.
                this.PopulateXmlDocument(childGroup, groupElement);
                parentNode.AppendChild(groupElement);
            }
        }

    }

}
