/*
 * Strongly typed access to an embedded resource table. Each string property asks one lazily
 * created ResourceManager for the key equal to its own name, passing the class-wide culture. Both
 * the manager and the culture are static, so every caller shares them, and setting Culture changes
 * the result of every later lookup in this class.
 */
namespace Water.Resources.Globalize {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CategoryResource {
        
        /// <summary>
        /// Null until the first read of ResourceManager, then reused for all later lookups.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default. GetString then uses the calling thread's CurrentUICulture at the moment
        /// of each read.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CategoryResource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // There is no lock here, so concurrent first reads can each build a manager; the
                // assignment that runs last is the one kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded .resources name in this assembly. If
                    // it does not, this line still succeeds and the first GetString call throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Water.Resources.Globalize.CategoryResource", typeof(CategoryResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AJAX {
            get {
                return ResourceManager.GetString("AJAX", resourceCulture);
            }
        }
    
        internal static string Layout {
            get {
                return ResourceManager.GetString("Layout", resourceCulture);
            }
        }
        
        internal static string Matrix {
            get {
                return ResourceManager.GetString("Matrix", resourceCulture);
            }
        }
        
        internal static string Navigation {
            get {
                return ResourceManager.GetString("Navigation", resourceCulture);
            }
        }
        
        internal static string PageIndexBox {
            get {
                return ResourceManager.GetString("PageIndexBox", resourceCulture);
            }
        }
        
        internal static string Paging {
            get {
                return ResourceManager.GetString("Paging", resourceCulture);
            }
        }

        /// <summary>
        /// Key lookups are case-sensitive, so "PROMPT" and "QUERY" must be stored in upper case in
        /// the resource file.
        /// </summary>
        internal static string PROMPT {
            get {
                return ResourceManager.GetString("PROMPT", resourceCulture);
            }
        }
        
        internal static string QUERY {
            get {
                return ResourceManager.GetString("QUERY", resourceCulture);
            }
        }
    }
}
