namespace Privalix.TwinCAT.VS.Editors.EventConfigurationEditor
{
    /// <summary>
    /// The lowercased name of the method that called ErrorMessageHandler.Show is searched for these
    /// substrings to name the failed operation and element in the dialog.
    /// </summary>
    public class MethodPart
    {
        ///<value><b><i> Remove</i></b> string as part of a method to short the message of an exception.</value>
        public static string Remove = "remove";
        ///<value><b><i> Add</i></b> string as part of a method to short the message of an exception.</value>
        public static string Add = "add";
        ///<value><b><i> Next</i></b> string as part of a method to short the message of an exception.</value>
        public static string Next = "next";
        ///<value><b><i> Get</i></b> string as part of a method to short the message of an exception.</value>
        public static string Get = "get";
        ///<value><b><i> Message</i></b> string as part of a method to short the message of an exception.</value>
        public static string Message = "message";
        ///<value><b><i> Msg</i></b> string as part of a method to short the message of an exception.</value>
        public static string MessageShort = "msg";
        ///<value><b><i> Link</i></b> string as part of a method to short the message of an exception.</value>
        public static string Link = "link";
        ///<value><b><i> Event</i></b> string as part of a method to short the message of an exception.</value>
        public static string Event = "event";
        ///<value><b><i> Source</i></b> string as part of a method to short the message of an exception.</value>
        public static string Source = "source";
        ///<value><b><i> Set</i></b> string as part of a method to short the message of an exception.</value>
        public static string Set = "set";
        ///<value><b><i> Id</i></b> string as part of a method to short the message of an exception.</value>
        public static string Id = "id";
    }
}
