/*
 * Builds the XML report of a document verification. It starts as a success and holds the
 * signatures in the same order as Details, where entry i is the report for signature i. ToXml
 * writes the overall result and time, then, when there are details, one action element per
 * signature holding one Action element per step of that signature's report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// The document's verification result; Details hold one step per signature, whose result is
    /// that signature's report.
    /// </summary>
    public class VerificationResultEDoc : ActionResult
    {
        /// <summary>
        /// The namespace Json.NET reads for its json:Array attribute when turning XML into JSON.
        /// </summary>
        private const string JsonNamespace = "http://james.newtonking.com/projects/json";
        private readonly List<SignatureSection> m_Signatures;
        /// <summary>
        /// Captured once, at construction, so every verificationTime element in a report shows the
        /// same UTC instant.
        /// </summary>
        private readonly DateTime m_Time = DateTime.UtcNow;

        internal VerificationResultEDoc(List<SignatureSection> signatures)
            : base(ActionStatus.Success, EDocMessages.OK)
        {
            m_Signatures = signatures;
        }

        /// <summary>
        /// The eDocVerification document: the result, the time and per signature an action
        /// element holding one Action element per step. Every list element carries
        /// json:Array="true", so a single one still reads as a list when turned into JSON.
        /// </summary>
        public XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("eDocVerification");
            root.SetAttribute("xmlns:json", JsonNamespace);
            doc.AppendChild(root);
            root.AppendChild(Result(doc, this));
            root.AppendChild(Time(doc));
            // Without details the report holds only the result and verificationTime.
            if (Details.Count == 0)
                return doc;
            XmlElement details = doc.CreateElement("details");
            root.AppendChild(details);
            for (int i = 0; i < Details.Count; i++)
            {
                // Pairs by index, so the signature list must have at least as many entries as
                // Details.
                SignatureSection sig = m_Signatures[i];
                XmlElement action = Action(doc, "action", sig.Id, sig.Name, sig.SigningCertificate.Subject, Details[i].Result);
                // Puts the time ahead of the result element that Action already appended.
                action.InsertBefore(Time(doc), action.FirstChild);
                details.AppendChild(action);
                // Each step's object attribute repeats the signer's certificate subject from the
                // enclosing action.
                foreach (ActionStep step in Details[i].Result.Details)
                    action.AppendChild(Action(doc, "Action", step.Action.ToString(), step.LocalizeAction(), sig.SigningCertificate.Subject, step.Result));
            }
            return doc;
        }

        private static XmlElement Action(XmlDocument doc, string name, string id, string localizedId, string obj, ActionResult result)
        {
            XmlElement action = doc.CreateElement(name);
            // A prefixed, namespaced attribute, serialized as json:Array="true", declared once on
            // the root.
            XmlAttribute array = doc.CreateAttribute("json", "Array", JsonNamespace);
            array.Value = "true";
            action.Attributes.Append(array);
            action.SetAttribute("id", id);
            action.SetAttribute("localized_id", localizedId);
            action.SetAttribute("object", obj);
            action.AppendChild(Result(doc, result));
            return action;
        }

        private static XmlElement Result(XmlDocument doc, ActionResult result)
        {
            XmlElement el = doc.CreateElement("result");
            el.SetAttribute("status", result.Status.ToString());
            el.SetAttribute("message", result.Localize());
            return el;
        }

        private XmlElement Time(XmlDocument doc)
        {
            XmlElement el = doc.CreateElement("verificationTime");
            el.InnerText = m_Time.ToString(OpenXMLStorageProvider.DateFormat, CultureInfo.InvariantCulture);
            return el;
        }
    }
}
