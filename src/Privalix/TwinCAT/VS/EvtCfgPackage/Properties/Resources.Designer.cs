namespace Privalix.TwinCAT.VS.EvtCfgPackage.Properties
{
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Privalix.TwinCAT.VS.EvtCfgPackage.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration document could not be saved..
        /// </summary>
        internal static string ErrorDom
        {
            get
            {
                return ResourceManager.GetString("ErrorDom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while {0} the {1}:
        ///{2}.
        /// </summary>
        internal static string ErrorHandlerExpected
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerExpected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to adding.
        /// </summary>
        internal static string ErrorHandlerMessagePartAdd
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartAdd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to event.
        /// </summary>
        internal static string ErrorHandlerMessagePartEvent
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartEvent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to reading.
        /// </summary>
        internal static string ErrorHandlerMessagePartGet
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartGet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        internal static string ErrorHandlerMessagePartId
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to link.
        /// </summary>
        internal static string ErrorHandlerMessagePartLink
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartLink", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to message.
        /// </summary>
        internal static string ErrorHandlerMessagePartMessage
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to obtaining.
        /// </summary>
        internal static string ErrorHandlerMessagePartObtain
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartObtain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to removing.
        /// </summary>
        internal static string ErrorHandlerMessagePartRemove
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartRemove", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to setting.
        /// </summary>
        internal static string ErrorHandlerMessagePartSet
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartSet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to source.
        /// </summary>
        internal static string ErrorHandlerMessagePartSource
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerMessagePartSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred:
        ///{0}.
        /// </summary>
        internal static string ErrorHandlerUnexpected
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlerUnexpected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The ID is already in use..
        /// </summary>
        internal static string ErrorIdInUse
        {
            get
            {
                return ResourceManager.GetString("ErrorIdInUse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No parser was found for the file extension "{0}"..
        /// </summary>
        internal static string ErrorNoParserFound
        {
            get
            {
                return ResourceManager.GetString("ErrorNoParserFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No configuration parsers are installed..
        /// </summary>
        internal static string ErrorNoParsersFound
        {
            get
            {
                return ResourceManager.GetString("ErrorNoParsersFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The ID is already used as another ID of a source..
        /// </summary>
        internal static string ErrorOtherId
        {
            get
            {
                return ResourceManager.GetString("ErrorOtherId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The registry key HKEY_CURRENT_USER\Software\Privalix\TcEventConfig is missing. Please reinstall the Event Configurator..
        /// </summary>
        internal static string ErrorRegistryEntryMissing
        {
            get
            {
                return ResourceManager.GetString("ErrorRegistryEntryMissing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The resource path is invalid..
        /// </summary>
        internal static string ErrorResourcePath
        {
            get
            {
                return ResourceManager.GetString("ErrorResourcePath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event Configurator.
        /// </summary>
        internal static string EventConfiguratorTitle
        {
            get
            {
                return ResourceManager.GetString("EventConfiguratorTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Link {0}.
        /// </summary>
        internal static string NameNewDocLink
        {
            get
            {
                return ResourceManager.GetString("NameNewDocLink", resourceCulture);
            }
        }
    }
}
