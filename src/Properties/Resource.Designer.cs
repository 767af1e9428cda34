namespace ATV31ModbusSystemServices.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ATV31ModbusSystemServices.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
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
        ///   Recherche une chaîne localisée semblable à Caractéristiques.
        /// </summary>
        internal static string LBL_CHARACTERISTICS {
            get {
                return ResourceManager.GetString("LBL_CHARACTERISTICS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration.
        /// </summary>
        internal static string LBL_CONFIGURATION {
            get {
                return ResourceManager.GetString("LBL_CONFIGURATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Carte de contrôle.
        /// </summary>
        internal static string LBL_CONTROL_BOARD {
            get {
                return ResourceManager.GetString("LBL_CONTROL_BOARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appareil.
        /// </summary>
        internal static string LBL_DEVICE {
            get {
                return ResourceManager.GetString("LBL_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom fournisseur.
        /// </summary>
        internal static string LBL_DRIVE_VENDOR_NAME {
            get {
                return ResourceManager.GetString("LBL_DRIVE_VENDOR_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Courant crête.
        /// </summary>
        internal static string LBL_MAX_CURRENT {
            get {
                return ResourceManager.GetString("LBL_MAX_CURRENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Courant nominal.
        /// </summary>
        internal static string LBL_NOMINAL_CURRENT {
            get {
                return ResourceManager.GetString("LBL_NOMINAL_CURRENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Puissance nominal.
        /// </summary>
        internal static string LBL_NOMINAL_POWER {
            get {
                return ResourceManager.GetString("LBL_NOMINAL_POWER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Carte option.
        /// </summary>
        internal static string LBL_OPTION_BOARD {
            get {
                return ResourceManager.GetString("LBL_OPTION_BOARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Carte de puissance.
        /// </summary>
        internal static string LBL_POWER_BOARD {
            get {
                return ResourceManager.GetString("LBL_POWER_BOARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Référence.
        /// </summary>
        internal static string LBL_REFERENCE {
            get {
                return ResourceManager.GetString("LBL_REFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Numéro de série.
        /// </summary>
        internal static string LBL_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("LBL_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Numéro de série.
        /// </summary>
        internal static string LBL_SRL_NUMBER {
            get {
                return ResourceManager.GetString("LBL_SRL_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Structure.
        /// </summary>
        internal static string LBL_STRUCTURE {
            get {
                return ResourceManager.GetString("LBL_STRUCTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tension d&apos;alimentation.
        /// </summary>
        internal static string LBL_SUPPLY_VOLTAGE {
            get {
                return ResourceManager.GetString("LBL_SUPPLY_VOLTAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version Software.
        /// </summary>
        internal static string LBL_SW_RELEASE {
            get {
                return ResourceManager.GetString("LBL_SW_RELEASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom fournisseur.
        /// </summary>
        internal static string LBL_VENDOR_NAME {
            get {
                return ResourceManager.GetString("LBL_VENDOR_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version.
        /// </summary>
        internal static string LBL_VERSION {
            get {
                return ResourceManager.GetString("LBL_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Zone.
        /// </summary>
        internal static string LBL_ZONE {
            get {
                return ResourceManager.GetString("LBL_ZONE", resourceCulture);
            }
        }
    }
}
