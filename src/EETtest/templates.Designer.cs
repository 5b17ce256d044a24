namespace EETtest {
    using System;
    
    
    /// <summary>
    ///   Třída prostředku vyžadující zadání jména a pře, atd.
    /// </summary>
    // Tato třída byla automaticky vygenerována nástrojem StronglyTypedResourceBuilder
    // pomocí nástroje jako ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a znovu spusťte nástroje ResGen
    // s volbou /str nebo znovu sestavte svůj projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class templates {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal templates() {
        }
        
        /// <summary>
        ///   Vrací ukládanou instanci ResourceManager použitou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EETtest.templates", typeof(templates).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledání prostředků pomocí této třídy silného typu prostředku.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Byte[].
        /// </summary>
        internal static byte[] digest_template {
            get {
                object obj = ResourceManager.GetObject("digest_template", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec.
        /// </summary>
        internal static string sha1sum {
            get {
                return ResourceManager.GetString("sha1sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Byte[].
        /// </summary>
        internal static byte[] signature_template {
            get {
                object obj = ResourceManager.GetObject("signature_template", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Byte[].
        /// </summary>
        internal static byte[] template {
            get {
                object obj = ResourceManager.GetObject("template", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
