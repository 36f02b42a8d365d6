namespace Rennerex.Devices.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rennerex.Devices.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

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

        internal static string ArrayLengthException
        {
            get
            {
                return ResourceManager.GetString("ArrayLengthException", resourceCulture);
            }
        }

        internal static string DdnEjectFailException
        {
            get
            {
                return ResourceManager.GetString("DdnEjectFailException", resourceCulture);
            }
        }

        internal static string DdnLoadFailException
        {
            get
            {
                return ResourceManager.GetString("DdnLoadFailException", resourceCulture);
            }
        }

        internal static string DdnNotRemovableException
        {
            get
            {
                return ResourceManager.GetString("DdnNotRemovableException", resourceCulture);
            }
        }

        internal static string DdnOpenFailException
        {
            get
            {
                return ResourceManager.GetString("DdnOpenFailException", resourceCulture);
            }
        }

        internal static string InvalidMACertificate
        {
            get
            {
                return ResourceManager.GetString("InvalidMACertificate", resourceCulture);
            }
        }

        internal static string MonitorSetpointsDesc
        {
            get
            {
                return ResourceManager.GetString("MonitorSetpointsDesc", resourceCulture);
            }
        }

        internal static string MonitorTolerancesDesc
        {
            get
            {
                return ResourceManager.GetString("MonitorTolerancesDesc", resourceCulture);
            }
        }

        internal static string NistSetpointsDesc
        {
            get
            {
                return ResourceManager.GetString("NistSetpointsDesc", resourceCulture);
            }
        }

        internal static string RF2CarriageReturn
        {
            get
            {
                return ResourceManager.GetString("RF2CarriageReturn", resourceCulture);
            }
        }

        internal static string RF2etxfalse
        {
            get
            {
                return ResourceManager.GetString("RF2etxfalse", resourceCulture);
            }
        }

        internal static string RF2MonitorIDMissing
        {
            get
            {
                return ResourceManager.GetString("RF2MonitorIDMissing", resourceCulture);
            }
        }

        internal static string RF2NotImplemented
        {
            get
            {
                return ResourceManager.GetString("RF2NotImplemented", resourceCulture);
            }
        }

        internal static string RF2Space
        {
            get
            {
                return ResourceManager.GetString("RF2Space", resourceCulture);
            }
        }

        internal static string RF2TrimFailed
        {
            get
            {
                return ResourceManager.GetString("RF2TrimFailed", resourceCulture);
            }
        }

        internal static string RF2X2
        {
            get
            {
                return ResourceManager.GetString("RF2X2", resourceCulture);
            }
        }

        internal static string SetpointTimesDesc
        {
            get
            {
                return ResourceManager.GetString("SetpointTimesDesc", resourceCulture);
            }
        }

        internal static string StandardTolerancesDesc
        {
            get
            {
                return ResourceManager.GetString("StandardTolerancesDesc", resourceCulture);
            }
        }

        internal static string TtxParserCommonException
        {
            get
            {
                return ResourceManager.GetString("TtxParserCommonException", resourceCulture);
            }
        }

        internal static string TtxParserXmlException
        {
            get
            {
                return ResourceManager.GetString("TtxParserXmlException", resourceCulture);
            }
        }

        internal static string TtxParserXPathException
        {
            get
            {
                return ResourceManager.GetString("TtxParserXPathException", resourceCulture);
            }
        }

        internal static string WrongChecksum
        {
            get
            {
                return ResourceManager.GetString("WrongChecksum", resourceCulture);
            }
        }

        internal static string WrongChecksumColon
        {
            get
            {
                return ResourceManager.GetString("WrongChecksumColon", resourceCulture);
            }
        }

        internal static string XmlEmptyNodeException
        {
            get
            {
                return ResourceManager.GetString("XmlEmptyNodeException", resourceCulture);
            }
        }

        internal static string XmlInvalidValueException
        {
            get
            {
                return ResourceManager.GetString("XmlInvalidValueException", resourceCulture);
            }
        }

        internal static string XmlNodeNotFoundException
        {
            get
            {
                return ResourceManager.GetString("XmlNodeNotFoundException", resourceCulture);
            }
        }

        internal static string XmlTT4MAAlarmException
        {
            get
            {
                return ResourceManager.GetString("XmlTT4MAAlarmException", resourceCulture);
            }
        }

        internal static string XmlUnknownXmlException
        {
            get
            {
                return ResourceManager.GetString("XmlUnknownXmlException", resourceCulture);
            }
        }

        internal static string XmlUnsupportedException
        {
            get
            {
                return ResourceManager.GetString("XmlUnsupportedException", resourceCulture);
            }
        }
    }
}
