namespace eSigner.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("eSigner.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        private static System.Drawing.Bitmap GetBitmap(string name) {
            return ((System.Drawing.Bitmap)(ResourceManager.GetObject(name)));
        }
        
        internal static System.Drawing.Bitmap _1316587975_Thumbs_Up { get { return GetBitmap("1316587975_Thumbs_Up"); } }
        
        internal static System.Drawing.Bitmap _1316588130_button_cancel { get { return GetBitmap("1316588130_button_cancel"); } }
        
        internal static System.Drawing.Bitmap about { get { return GetBitmap("about"); } }
        
        internal static System.Drawing.Bitmap cancel { get { return GetBitmap("cancel"); } }
        
        internal static System.Drawing.Bitmap cert { get { return GetBitmap("cert"); } }
        
        internal static System.Drawing.Bitmap file { get { return GetBitmap("file"); } }
        
        internal static System.Drawing.Bitmap help { get { return GetBitmap("help"); } }
        
        internal static System.Drawing.Bitmap tools { get { return GetBitmap("tools"); } }
        
        internal static System.Drawing.Bitmap verify { get { return GetBitmap("verify"); } }
    }
}
