// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// the parser that reads and writes a configuration as XML, and the list of parsers.
//
// The file format is this library's own plain schema:
//   <EventConfiguration>
//     <Source Id="100">
//       <Name LangId="1033">name</Name>
//       <OtherId>101</OtherId>
//       <Event Id="1" Class="2" Priority="0" MustConfirm="0">
//         <Message LangId="1033">text</Message>
//         <DocLink Name="manual">
//           <Url LangId="1033">doc\Manual.pdf</Url>
//         </DocLink>
//       </Event>
//     </Source>
//   </EventConfiguration>

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// Handler of the progress and completion events of a parser.
    /// </summary>
    public delegate void EvtCfgParserEventHandler(int value);

    /// <summary>
    /// Reads and writes configurations as XML files and hands a configuration file to the event
    /// logger.
    /// </summary>
    public class EvtCfgParser
    {
        private const string RootElement = "EventConfiguration";
        private const string SourceElement = "Source";
        private const string NameElement = "Name";
        private const string OtherIdElement = "OtherId";
        private const string EventElement = "Event";
        private const string MessageElement = "Message";
        private const string DocLinkElement = "DocLink";
        private const string UrlElement = "Url";

        private string openedFile;

        /// <summary>
        /// Raised once for every event read or written; the value is the number so far.
        /// </summary>
        public event EvtCfgParserEventHandler EventLoaded;

        /// <summary>
        /// Raised at the end of Load and Save: 0 on success, else the error code (an HRESULT).
        /// </summary>
        public event EvtCfgParserEventHandler LoadComplete;

        public EvtCfgParser()
        {
        }

        /// <summary>
        /// The file extensions of this parser, separated by ";".
        /// </summary>
        public string DefFileExt
        {
            get { return "xml"; }
        }

        /// <summary>
        /// Whether this parser can hand a configuration to the event logger.
        /// </summary>
        public bool CanActivate
        {
            get { return true; }
        }

        /// <summary>
        /// Reads the file into the configuration, replacing all it held. On any failure the
        /// configuration stays as it was. Returns 0 or the error code, which LoadComplete gets too.
        /// </summary>
        public int Load(string file, EvtConfiguration cfg)
        {
            if (cfg == null)
                throw new ArgumentNullException("cfg");
            List<EvtCfgSource> sources = null;
            int eventCount = 0;
            int hr = 0;
            try
            {
                sources = ReadFile(file, out eventCount);
            }
            catch (Exception)
            {
                hr = (int)EVTCFG_ERRORS.EVTCFGERR_DOM_NOTPERSIST;
            }
            if (hr == 0)
            {
                for (int i = 1; i <= eventCount; i++)
                    OnEventLoaded(i);
                cfg.ReplaceSources(sources);
            }
            OnLoadComplete(hr);
            return hr;
        }

        /// <summary>
        /// Writes the configuration to the file. Returns 0 or the error code, which LoadComplete
        /// gets too.
        /// </summary>
        public int Save(string file, EvtConfiguration cfg)
        {
            if (cfg == null)
                throw new ArgumentNullException("cfg");
            int eventCount = 0;
            int hr = 0;
            try
            {
                byte[] data = Write(cfg, out eventCount);
                File.WriteAllBytes(file, data);
            }
            catch (Exception)
            {
                hr = (int)EVTCFG_ERRORS.EVTCFGERR_DOM_NOTPERSIST;
            }
            if (hr == 0)
            {
                for (int i = 1; i <= eventCount; i++)
                    OnEventLoaded(i);
            }
            OnLoadComplete(hr);
            return hr;
        }

        /// <summary>
        /// Opens a configuration file for ActivateConfiguration.
        /// </summary>
        public void OpenConfiguration(string file)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_FILE, "The configuration file \"" + file + "\" does not exist.");
            openedFile = Path.GetFullPath(file);
        }

        /// <summary>
        /// Hands the opened file to the event logger stand-in, which makes it the active
        /// configuration. The file must be a configuration this parser can read.
        /// </summary>
        public void ActivateConfiguration()
        {
            if (openedFile == null)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_FILE, "No configuration file is open.");
            int eventCount;
            try
            {
                ReadFile(openedFile, out eventCount);
            }
            catch (Exception)
            {
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_DOM_NOTPERSIST, "The file \"" + openedFile + "\" is not a valid configuration.");
            }
            try
            {
                EventLoggerStandIn.Activate(openedFile);
            }
            catch (Exception ex)
            {
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_FILE, "The configuration could not be activated: " + ex.Message);
            }
        }

        /// <summary>
        /// Forgets the opened file. Nothing happens when no file is open.
        /// </summary>
        public void CloseConfiguration()
        {
            openedFile = null;
        }

        private void OnEventLoaded(int count)
        {
            EvtCfgParserEventHandler handler = EventLoaded;
            if (handler != null)
                handler(count);
        }

        /// <summary>
        /// Completion comes after the Load or Save call has returned: it is posted to the
        /// caller's SynchronizationContext, and raised at once only where there is none.
        /// </summary>
        private void OnLoadComplete(int hr)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null)
            {
                context.Post(delegate { RaiseLoadComplete(hr); }, null);
                return;
            }
            RaiseLoadComplete(hr);
        }

        private void RaiseLoadComplete(int hr)
        {
            EvtCfgParserEventHandler handler = LoadComplete;
            if (handler != null)
                handler(hr);
        }

        #region reading

        /// <summary>
        /// Reads the file into detached sources. Throws on anything that is not this schema.
        /// </summary>
        private static List<EvtCfgSource> ReadFile(string file, out int eventCount)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = false;
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XmlDocument doc = new XmlDocument();
            // Whitespace in names, messages and URLs belongs to the text.
            doc.PreserveWhitespace = true;
            using (FileStream stream = File.OpenRead(file))
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                doc.Load(reader);
            }

            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != RootElement)
                throw new FormatException("The root element is not " + RootElement + ".");

            List<EvtCfgSource> sources = new List<EvtCfgSource>();
            HashSet<int> sourceIds = new HashSet<int>();
            eventCount = 0;
            foreach (XmlElement srcElement in ChildElements(root))
            {
                Expect(srcElement, SourceElement);
                EvtCfgSource src = new EvtCfgSourceClass();
                src.Id = IntAttribute(srcElement, "Id");
                if (!sourceIds.Add(src.Id))
                    throw new FormatException("Source id " + src.Id + " appears twice.");
                List<int> otherIds = new List<int>();
                foreach (XmlElement child in ChildElements(srcElement))
                {
                    switch (child.Name)
                    {
                        case NameElement:
                            int langId = IntAttribute(child, "LangId");
                            if (HasText(src.Names, langId))
                                throw new FormatException("A name language appears twice.");
                            src.set_Name(langId, Text(child));
                            break;
                        case OtherIdElement:
                            otherIds.Add(ParseInt(Text(child)));
                            break;
                        case EventElement:
                            src.AddEvent(ReadEvent(child));
                            eventCount++;
                            break;
                        default:
                            throw new FormatException("Unknown element " + child.Name + ".");
                    }
                }
                src.OtherIDs = otherIds.ToArray();
                sources.Add(src);
            }
            return sources;
        }

        private static EvtCfgEvent ReadEvent(XmlElement element)
        {
            EvtCfgEvent evt = new EvtCfgEventClass();
            evt.Id = IntAttribute(element, "Id");
            evt.Class = IntAttribute(element, "Class");
            evt.Priority = IntAttribute(element, "Priority");
            evt.MustConfirm = IntAttribute(element, "MustConfirm");
            foreach (XmlElement child in ChildElements(element))
            {
                switch (child.Name)
                {
                    case MessageElement:
                        int langId = IntAttribute(child, "LangId");
                        if (HasText(evt.Messages, langId))
                            throw new FormatException("A message language appears twice.");
                        evt.set_MsgString(langId, Text(child));
                        break;
                    case DocLinkElement:
                        evt.AddDocLink(ReadDocLink(child));
                        break;
                    default:
                        throw new FormatException("Unknown element " + child.Name + ".");
                }
            }
            return evt;
        }

        private static EvtCfgDocLink ReadDocLink(XmlElement element)
        {
            EvtCfgDocLink link = new EvtCfgDocLinkClass();
            if (!element.HasAttribute("Name"))
                throw new FormatException("A doc link has no name.");
            link.Name = element.GetAttribute("Name");
            foreach (XmlElement child in ChildElements(element))
            {
                Expect(child, UrlElement);
                int langId = IntAttribute(child, "LangId");
                if (HasText(link.Urls, langId))
                    throw new FormatException("A URL language appears twice.");
                link.set_Link(langId, Text(child));
            }
            return link;
        }

        /// <summary>
        /// The child elements. Whitespace and comments between them are skipped; other text is an
        /// error.
        /// </summary>
        private static List<XmlElement> ChildElements(XmlElement parent)
        {
            List<XmlElement> elements = new List<XmlElement>();
            foreach (XmlNode node in parent.ChildNodes)
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Element:
                        elements.Add((XmlElement)node);
                        break;
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.SignificantWhitespace:
                    case XmlNodeType.Comment:
                    case XmlNodeType.ProcessingInstruction:
                        break;
                    default:
                        if (node.Value == null || node.Value.Trim().Length != 0)
                            throw new FormatException("Unexpected content in " + parent.Name + ".");
                        break;
                }
            }
            return elements;
        }

        /// <summary>
        /// The text of an element that holds only text.
        /// </summary>
        private static string Text(XmlElement element)
        {
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                    throw new FormatException(element.Name + " must hold text only.");
            }
            return element.InnerText;
        }

        private static void Expect(XmlElement element, string name)
        {
            if (element.Name != name)
                throw new FormatException("Unknown element " + element.Name + ".");
        }

        private static int IntAttribute(XmlElement element, string name)
        {
            if (!element.HasAttribute(name))
                throw new FormatException(element.Name + " has no " + name + ".");
            return ParseInt(element.GetAttribute(name));
        }

        private static int ParseInt(string text)
        {
            return int.Parse(text.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        private static bool HasText(KeyValuePair<int, string>[] texts, int langId)
        {
            foreach (KeyValuePair<int, string> kv in texts)
            {
                if (kv.Key == langId)
                    return true;
            }
            return false;
        }

        #endregion

        #region writing

        /// <summary>
        /// The configuration as an XML document in UTF-8.
        /// </summary>
        private static byte[] Write(EvtConfiguration cfg, out int eventCount)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.IndentChars = "  ";
            // Line breaks in the texts are written as character references so they read back
            // exactly.
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.CheckCharacters = false;
            eventCount = 0;
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement(RootElement);
                    foreach (EvtCfgSource src in cfg.EnumSources())
                    {
                        writer.WriteStartElement(SourceElement);
                        writer.WriteAttributeString("Id", Format(src.Id));
                        foreach (KeyValuePair<int, string> name in src.Names)
                            WriteText(writer, NameElement, name);
                        foreach (int other in src.OtherIDs)
                            writer.WriteElementString(OtherIdElement, Format(other));
                        foreach (EvtCfgEvent evt in src.EnumEvents())
                        {
                            WriteEvent(writer, evt);
                            eventCount++;
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                return stream.ToArray();
            }
        }

        private static void WriteEvent(XmlWriter writer, EvtCfgEvent evt)
        {
            writer.WriteStartElement(EventElement);
            writer.WriteAttributeString("Id", Format(evt.Id));
            writer.WriteAttributeString("Class", Format(evt.Class));
            writer.WriteAttributeString("Priority", Format(evt.Priority));
            writer.WriteAttributeString("MustConfirm", Format(evt.MustConfirm));
            foreach (KeyValuePair<int, string> msg in evt.Messages)
                WriteText(writer, MessageElement, msg);
            foreach (EvtCfgDocLink link in evt.EnumDocLinks())
            {
                writer.WriteStartElement(DocLinkElement);
                writer.WriteAttributeString("Name", link.Name);
                foreach (KeyValuePair<int, string> url in link.Urls)
                    WriteText(writer, UrlElement, url);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteText(XmlWriter writer, string element, KeyValuePair<int, string> text)
        {
            writer.WriteStartElement(element);
            writer.WriteAttributeString("LangId", Format(text.Key));
            writer.WriteString(text.Value);
            writer.WriteEndElement();
        }

        private static string Format(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }

    /// <summary>
    /// The list of parsers. There is one, for XML.
    /// </summary>
    public class EvtCfgEnumParser
    {
        private const int ParserCount = 1;
        private int position = -1;

        public EvtCfgEnumParser()
        {
        }

        /// <summary>
        /// A new instance of the first parser.
        /// </summary>
        public object GetFirst()
        {
            position = 0;
            return CreateParser(position);
        }

        /// <summary>
        /// A new instance of the next parser. Throws, with an empty message, past the last one.
        /// </summary>
        public object GetNext()
        {
            if (position < ParserCount)
                position++;
            return CreateParser(position);
        }

        private static object CreateParser(int index)
        {
            if (index < 0 || index >= ParserCount)
                throw EvtCfgError.NoMoreItems();
            return new EvtCfgParser();
        }
    }
}
