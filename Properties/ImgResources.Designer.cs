namespace BRATENO.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ImgResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ImgResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRATENO.Properties.ImgResources", typeof(ImgResources).Assembly);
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

        internal static global::System.Drawing.Icon form_Icon
        {
            get
            {
                object obj = ResourceManager.GetObject("form.Icon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static string rsSystemCustomer
        {
            get
            {
                return ResourceManager.GetString("rsSystemCustomer", resourceCulture);
            }
        }

        internal static string rsSystemNo
        {
            get
            {
                return ResourceManager.GetString("rsSystemNo", resourceCulture);
            }
        }
    }
}
