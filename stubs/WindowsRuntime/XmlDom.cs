// Stand-in for the Windows Runtime API (Windows.Data.Xml.Dom), backed by System.Xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Windows.Data.Xml.Dom
{
    /// <summary>
    /// The platform class also has ElementContentWhiteSpace, MaxElementDepth and ValidateOnParse;
    /// this stub keeps only these two.
    /// </summary>
    public sealed class XmlLoadSettings
    {
        public bool ResolveExternals { get; set; }

        public bool ProhibitDtd { get; set; }
    }

    public sealed class XmlDocument
    {
        private readonly System.Xml.XmlDocument document = new System.Xml.XmlDocument();

        public void LoadXml(string xml, XmlLoadSettings loadSettings)
        {
            var resolver = loadSettings.ResolveExternals ? new XmlUrlResolver() : null;
            var settings = new XmlReaderSettings
            {
                DtdProcessing = loadSettings.ProhibitDtd ? DtdProcessing.Prohibit : DtdProcessing.Parse,
                XmlResolver = resolver,
            };
            this.document.XmlResolver = resolver;
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                this.document.Load(reader);
            }
        }

        public IReadOnlyList<IXmlNode> GetElementsByTagName(string tagName)
        {
            return this.document.GetElementsByTagName(tagName).Cast<System.Xml.XmlNode>().Select(node => (IXmlNode)new XmlNode(node)).ToList();
        }

        public string GetXml() => this.document.OuterXml;
    }

    /// <summary>
    /// Holds only attributes and the node value; the platform IXmlNode also exposes names, children
    /// and navigation.
    /// </summary>
    public interface IXmlNode
    {
        XmlNamedNodeMap Attributes { get; }

        object NodeValue { get; set; }
    }

    public sealed class XmlNamedNodeMap
    {
        private readonly XmlAttributeCollection attributes;

        internal XmlNamedNodeMap(XmlAttributeCollection attributes)
        {
            this.attributes = attributes;
        }

        public IXmlNode GetNamedItem(string name)
        {
            var attribute = this.attributes?[name];
            return attribute == null ? null : new XmlNode(attribute);
        }
    }

    internal sealed class XmlNode : IXmlNode
    {
        private readonly System.Xml.XmlNode node;

        internal XmlNode(System.Xml.XmlNode node)
        {
            this.node = node;
        }

        public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(this.node.Attributes);

        public object NodeValue
        {
            get { return this.node.Value; }
            set { this.node.Value = Convert.ToString(value); }
        }
    }
}
