namespace DataClass.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static Bitmap RALDAREN_Logo
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("RALDAREN_Logo", resourceCulture);
            }
        }

        internal static Bitmap RALDAREN_Logo_AWP
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("RALDAREN_Logo_AWP", resourceCulture);
            }
        }

        internal static Bitmap RALDAREN_Logo_AWP1
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("RALDAREN_Logo_AWP1", resourceCulture);
            }
        }

        internal static Bitmap RALDAREN_Logo1
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("RALDAREN_Logo1", resourceCulture);
            }
        }

        internal static Bitmap Animation
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Animation", resourceCulture);
            }
        }

        internal static UnmanagedMemoryStream beep1
        {
            get
            {
                return ResourceManager.GetStream("beep1", resourceCulture);
            }
        }

        internal static Bitmap Error
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Error", resourceCulture);
            }
        }

        internal static Bitmap Information
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Information", resourceCulture);
            }
        }

        internal static Bitmap Question
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Question", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("DataClass.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static Bitmap Warning
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Warning", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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
    }
}
