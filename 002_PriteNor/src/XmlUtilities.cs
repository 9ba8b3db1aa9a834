/*
 * Small XML helpers: they recursively empty matching nodes, build an element from an ordered
 * dictionary and turn a node back into one, and read a node or its inner text from a file. The
 * file readers open with shared read-write access and disable external resolution. They return
 * null on any failure instead of throwing.
 */
using Renmera.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Collections.Specialized;
using System.IO;
using Renmera.Utilities;

namespace PriteNor {
    public class XmlUtilities {
        /// <summary>
        /// Names match by substring, so "ClipInfo" also hits "ClipInfoList"; RemoveAll drops
        /// children and attributes but leaves the element, so the recursion into it then finds
        /// nothing.
        /// </summary>
        public static void DeleteChildNode(String nodeToDelete, XmlNode rootNode) {
            foreach (XmlNode child in rootNode.ChildNodes) {
                if (child.Name.Contains(nodeToDelete)) {
                    child.RemoveAll();
                }
                XmlUtilities.DeleteChildNode(nodeToDelete, child);
            }
        }

        public static XmlElement CreateElement(ref XmlDocument parentDocument, OrderedDictionary children, String elementTitle) {
            XmlElement returnElement = parentDocument.CreateElement(elementTitle);
            object[] keys = new object[children.Keys.Count];
            children.Keys.CopyTo(keys, 0);

            object[] obs = new object[children.Values.Count];
            children.Values.CopyTo(obs, 0);

            if (obs.Count() != keys.Count()) {
                return returnElement;
            }
            // One child element per entry, in dictionary order, named by the key and holding the
            // value's text; a null value or a key that is not a valid XML name throws.
            for (int i = 0; i < keys.Count(); i++) {
                XmlNode keyNode = parentDocument.CreateElement(keys[i].ToString());
                keyNode.InnerText = obs[i].ToString();
                returnElement.AppendChild(keyNode);
            }
            return returnElement;
        }

        public static OrderedDictionary DictionaryFromXmlNode(XmlNode node) {
            OrderedDictionary dict = new OrderedDictionary();
            foreach (XmlNode child in node.ChildNodes) {
                // OrderedDictionary rejects duplicate keys, so two children with the same name
                // throw ArgumentException.
                dict.Add(child.Name, child.InnerText);
            }
            return dict;
        }

        public static XmlNode FindXmlTagNode(FileInfo xmlFile, String xmlTag) {
            try {
                FileStream stream = new FileStream(xmlFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument metaData = new XmlDocument();
                metaData.XmlResolver = null;
                using (stream) {
                    metaData.Load(stream);
                }

                XmlNode foundNode = null;

                XmlElement rootNode = metaData.DocumentElement;
                // Only direct children of the root are scanned, by substring match on the name,
                // and the last match wins.
                foreach (XmlNode node in rootNode.ChildNodes) {
                    if (node.Name.Contains(xmlTag)) {
                        foundNode = node;
                    }
                }

                return foundNode;
            } catch {
            }
            return null;
        }

        public static String FindXmlTagInnerText(FileInfo xmlFile, String xmlTag) {
            return FindXmlTagInnerText(xmlFile.FullName, xmlTag);
        }

        public static String FindXmlTagInnerText(String xmlFile, String xmlTag) {
            try {
                FileStream stream = new FileStream(xmlFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                XmlDocument metaData = new XmlDocument();
                metaData.XmlResolver = null;
                using (stream) {
                    metaData.Load(stream);
                }

                // Unlike FindXmlTagNode, this searches the whole document by exact name and
                // returns the first match; with no match nodes[0] is null and the catch returns
                // null.
                XmlNodeList nodes = metaData.GetElementsByTagName(xmlTag);
                XmlNode node = nodes[0];
                return node.InnerText;
            } catch {
            }
            return null;
        }

    }
}
