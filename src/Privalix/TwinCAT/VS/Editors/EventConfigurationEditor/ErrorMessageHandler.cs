using System;
using System.Diagnostics;
using System.Reflection;
using Privalix.TwinCAT.VS.EvtCfgPackage.Properties;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TCEVENTCONFIGLib;

namespace Privalix.TwinCAT.VS.Editors.EventConfigurationEditor
{

    public class ErrorMessageHandler
    {
        static void ShowMessage(string message)
        {
            MessageBox.Show(message, Resources.EventConfiguratorTitle);
        }
        static bool ProcessEception(Exception ex, out string msg)
        {
            msg = ex.Message;
            // Only an exception of exactly COMException is translated, not a subclass; other
            // exceptions keep their own message.
            if (ex.GetType() == typeof(COMException))
            {
                COMException cex = (COMException)ex;
                // The HRESULT of the exception is read as a component error code; codes not listed
                // keep the exception text.
                EVTCFG_ERRORS error = (EVTCFG_ERRORS)cex.ErrorCode;
                switch (error)
                {
                    case EVTCFG_ERRORS.EVTCFGERR_ID_IN_USE:
                        msg = Resources.ErrorIdInUse;
                        break;
                    case EVTCFG_ERRORS.EVTCFGERR_RESOURCEPATH:
                        msg = Resources.ErrorResourcePath;
                        break;
                    case EVTCFG_ERRORS.EVTCFGERR_DOM_NOTPERSIST:
                        msg = Resources.ErrorDom;
                        break;
                    case EVTCFG_ERRORS.EVTCFGERR_OTHERID:
                        msg = Resources.ErrorOtherId;
                        break;
                    case EVTCFG_ERRORS.EVTCFGERR_NOT_ALLOWED_IN_NON_FRAMEWORK_MODE:
                        // This error is suppressed on purpose: returning false makes both Show
                        // overloads for exceptions show nothing.
                        msg = "";
                        return false;
                    default:
                        break;
                }
            }
            return true;
        }

        ///<summary>Processes the given message. First onPart is short down and compared with match keys. 
        ///After that the words are joined with the catches match value and the message contained in the exception.</summary>
        static void Process(string message, StackTrace st)
        {
            // An empty message shows no dialog; the prefix overloads always add a line break, so
            // their message is never empty.
            if (message.Length == 0)
                return;
            // Frame 0 is this method and frame 1 is the Show overload, so the name searched is
            // that of Show itself; this depends on the call depth staying exactly as it is now.
            MethodBase mb = st.GetFrame(1).GetMethod();
            string method = mb.Name.ToLower();
            var res = GetOperation(method);
            // With no element found, the unexpected-error text is used even if an operation word
            // matched.
            if (res.Key.Equals(""))
                message = string.Format(Resources.ErrorHandlerUnexpected, message);
            else
                message = string.Format(Resources.ErrorHandlerExpected, res.Value, res.Key, message);
            ShowMessage(message);
        }

        ///<summary>Shows a message with a prefix. The processing is the same as for the method Show(string message).</summary>
        ///<param name = "prefix">A string which is put in front of the message.</param>
        ///<param name = "message">A message.</param>
        public static void Show(string prefix, string message)
        {
            Process(prefix + "\r\n" + message, new StackTrace());
        }

        ///<summary>Shows a message. Internle the MethodBase name of the underlaying method is extracted and short down
        ///and compared with match keys. After that the words are joined with the catches match value and the message.</summary>
        ///<param name = "message">The exception you get at first from catching an exception.</param>
        public static void Show(string message)
        {
            Process(message, new StackTrace());
        }

        ///<summary>Shows a message with a prefix. If the resulting full message is empty nothing will be shown. Else the processing is the
        ///same as for the method Show(string message).</summary>
        ///<param name = "prefix">A string which is put in front of the message.</param>
        ///<param name = "ex">The exception you get at first from catching an exception.</param>
        public static void Show(string prefix, Exception ex)
        {
            string msg;
            if (!ProcessEception(ex, out msg))
                return;
            Process(prefix + "\r\n" + msg, new StackTrace());
        }

        ///<summary>Gets the message of an exception and calls the method Show(siring message).
        ///If the resulting full message is empty it returns without any further steps.</summary>
        ///<param name = "ex">The exception you get at first from catching an exception.</param>
        public static void Show(Exception ex)
        {
            string msg;
            if (!ProcessEception(ex,out msg))
                return;
            Process(msg, new StackTrace());
        }

        ///<summary>Returns a pair with the operation and element aequivalent to the method string .</summary>
        static KeyValuePair<string,string> GetOperation(string method)
        {
            string element = "";
            string operation = "";
            // Earlier tests win; for example "removeevent" gives remove with event, and a name
            // with both "get" and "set" counts as get.
            if (method.Contains(MethodPart.Remove))
                operation = Resources.ErrorHandlerMessagePartRemove;
            else if (method.Contains(MethodPart.Add))
                operation = Resources.ErrorHandlerMessagePartAdd;
            else if (method.Contains(MethodPart.Next))
                operation = Resources.ErrorHandlerMessagePartObtain;
            else if (method.Contains(MethodPart.Get))
                operation = Resources.ErrorHandlerMessagePartGet;
            else if (method.Contains(MethodPart.Set))
                operation = Resources.ErrorHandlerMessagePartSet;

            // "msg" is tested together with "message" because some method names use the short
            // form, for example get_MsgString.
            if (method.Contains(MethodPart.Message) || method.Contains(MethodPart.MessageShort))
                element = Resources.ErrorHandlerMessagePartMessage;
            else if (method.Contains(MethodPart.Link))
                element = Resources.ErrorHandlerMessagePartLink;
            else if (method.Contains(MethodPart.Event))
                element = Resources.ErrorHandlerMessagePartEvent;
            else if (method.Contains(MethodPart.Source))
                element = Resources.ErrorHandlerMessagePartSource;
            else if (method.Contains(MethodPart.Id))
                element = Resources.ErrorHandlerMessagePartId;

            // The element is the key and the operation the value; Process relies on this order for
            // its format arguments.
            return new KeyValuePair<string, string>(element, operation);
        }
    }
}
